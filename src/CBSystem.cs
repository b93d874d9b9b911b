/*
 * Base class for the CB back ends, covering two request kinds, interstitials and rewarded videos,
 * each split into a cache step and a show step. Its public methods are virtual defaults that cache
 * nothing and report false. Subclasses wrap each network operation in one of the protected
 * BEGIN/END pairs. BEGIN stores the caller's callback and raises the matching flag; END lowers the
 * flag and invokes the stored callback. Every helper reads CBManager.config, so a config must be
 * set before any of them runs.
 */
using System;
using UnityEngine;

/*
* Note that this quick and easy manual version could be easily switched for the Null Object Pattern
* http://en.wikipedia.org/wiki/Null_Object_pattern
* http://www.c2.com/cgi/wiki?NullObject
* http://lostechies.com/chadmyers/2008/03/10/range-rovers-and-nulls-the-null-object-pattern/
* 
* Another option using generics and reflection to fetch an Interface list for the application and create a Null container for methods not defined by the actual instance:
* http://forum.unity3d.com/threads/interfaces-helpful-or-a-waste-of-time.171007/#post-1209820
*
* Also, a similar implementation using coroutines (CR) based on this one:
* http://forum.unity3d.com/threads/coroutines-c-iterators-2013.149006/
*/
public abstract class CBSystem : MonoBehaviour
{
	
	public bool isCachingInterstitial { get; private set; }
	/// <summary>
	/// Receives the success flag and the location reported by the network.
	/// </summary>
	Action<bool, string> _cacheInterstitialAction;
	public bool isShowingInterstitial { get; private set; }
	Action _showInterstitialAction;

	public bool isCachingRewardedVideo { get; private set; }
	Action<bool, string> _cacheRewardedVideoAction;
	public bool isShowingRewardedVideo { get; private set; }
	/// <summary>
	/// Receives the reward amount collected while the video played, which is zero when no
	/// completion event arrived.
	/// </summary>
	Action<int> _showRewardedVideoAction;

		/// <summary>
		/// True only when the runtime type is exactly DummyCB.
		/// </summary>
		public bool isDummy { get { return this.GetType () == typeof(DummyCB); } }

	
	/*
	 * http://docs.chartboost.com/en/index.html
	 */
	

	protected virtual void Awake()
	{
		isCachingInterstitial = isShowingInterstitial = false;
	}

	protected virtual void OnDestroy()
	{
	}
	
	/// <summary>
	/// Receives a null id and signature when CBManager builds a DummyCB.
	/// </summary>
	public virtual void Init(string appId, string appSignature)
	{
	}
	
	/// <summary>
	/// The base version neither caches anything nor calls the callback.
	/// </summary>
	public virtual void CacheInterstitial(string location, Action<bool,string> onCompletionAction)
	{
	}
	public virtual bool IsInterstitialCached(string location)
	{
		return false;
	}
	public virtual bool ShowInterstitial(string location, Action onCompletionAction)
	{
		return false;
	}
	
	
	public virtual void CacheRewardedVideo(string location, Action<bool,string> onCompletionAction)
	{
	}
	public virtual bool IsRewardedVideoCached(string location)
	{
		return false;
	}
	public virtual bool ShowRewardedVideo(string location, Action<int> onCompletionAction)
	{
		return false;
	}
	
	
	protected void INIT(string appId, string appSignature)
	{
			
	}

	protected void CACHE_INTERSTITIAL_BEGIN(string location, Action<bool,string> action)
	{
			
			bool debugLogging = CBManager.config.debugLogging;
			if ( debugLogging )
			{
				bool isCachingInterstitial_ = isCachingInterstitial;  bool hasCachedInterstitial_ = IsInterstitialCached(location);
			}
			_cacheInterstitialAction = action;
		isCachingInterstitial = true;
	}

	protected void CACHE_INTERSTITIAL_END(bool success, string location)
	{
		
			bool debugLogging = CBManager.config.debugLogging;
			isCachingInterstitial = false;
			if( _cacheInterstitialAction != null ) _cacheInterstitialAction(success,location);
		}

	protected void SHOW_INTERSTITIAL_BEGIN(string location, Action action)
	{
			
			_showInterstitialAction = action;
		// Only one show callback is held at a time, so a second BEGIN before the END replaces the
		// first callback.
		isShowingInterstitial = true;
	}
	
	protected void SHOW_INTERSTITIAL_END()
	{
		
			bool debugLogging = CBManager.config.debugLogging;
			isShowingInterstitial = false;
			if( _showInterstitialAction != null ) _showInterstitialAction();
	}
	
	protected void CACHE_REWARDED_VIDEO_BEGIN(string location, Action<bool,string> action)
	{

				// Rewarded caching has its own flag and callback, so it can overlap an
				// interstitial cache.
				_cacheRewardedVideoAction = action;
		isCachingRewardedVideo = true;
	}
	
	protected void CACHE_REWARDED_VIDEO_END(bool success, string location)
	{
		
			bool debugLogging = CBManager.config.debugLogging;		
			isCachingRewardedVideo = false;
			if( _cacheRewardedVideoAction != null ) _cacheRewardedVideoAction(success,location);
		}

	protected void SHOW_REWARDED_VIDEO_BEGIN(string location, Action<int> action)
	{

				_showRewardedVideoAction = action;
		isShowingRewardedVideo = true;
	}
	
	protected void SHOW_REWARDED_VIDEO_END(int reward)
	{
		
			bool debugLogging = CBManager.config.debugLogging;		
			isShowingRewardedVideo = false;
			// Passes on whatever reward the back end collected; for example, 0 if the video closed
			// before any completion event.
			if( _showRewardedVideoAction != null ) _showRewardedVideoAction(reward);
}
}
