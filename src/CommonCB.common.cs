/*
 * Shared CB logic. Each cache or show request attaches temporary lambdas to CB.NoPlugin events and
 * then starts the operation. The first matching success or failure event detaches all of that
 * request's handlers before running the CBSystem END step. The done delegate is declared as null
 * first so the handlers can refer to it before it is assigned. ShowInterstitial here returns
 * false; AndroidCB overrides it.
 */
using System;

using UnityEngine;

/*
* http://docs.chartboost.com/en/install/sdk-windows-phone8.html
*/
public abstract class CommonCB : CBSystem
{
	
	public override void Init(string appId, string appSignature)
	{
	}
	
	public override void CacheInterstitial(string location, Action<bool,string> onCompletionAction)
	{
		CACHE_INTERSTITIAL_BEGIN(location, onCompletionAction);

		Action done = null;
		// Whichever event fires first calls done, which removes both handlers, so the other event
		// does nothing for this request afterward.
		Action<string> onCached = (loc) =>  { done(); CACHE_INTERSTITIAL_END(true,loc); };

		Action<string,string> onFailed = (loc,error) =>  { done(); CACHE_INTERSTITIAL_END(false,loc); };

		done = () => {
			CB.NoPlugin.didCacheInterstitialEvent -= onCached;
			CB.NoPlugin.didFailToCacheInterstitialEvent -= onFailed;
		};

		// The handlers are attached before cacheInterstitial so that an event raised from inside
		// that call still reaches them.
		CB.NoPlugin.didCacheInterstitialEvent += onCached;
		CB.NoPlugin.didFailToCacheInterstitialEvent += onFailed;

		CB.NoPlugin.cacheInterstitial(location);
	}
	
	public override bool IsInterstitialCached(string location)
	{
		return CB.NoPlugin.hasCachedInterstitial(location);
	}
	
	public override bool ShowInterstitial(string location, Action onCompletionAction)
	{
		return false;
	}
	
	public override void CacheRewardedVideo(string location, Action<bool,string> onCompletionAction)
	{
		CACHE_REWARDED_VIDEO_BEGIN(location, onCompletionAction);
		
		Action done = null;
		Action<string> onCached = (loc) => { done(); CACHE_REWARDED_VIDEO_END(true,loc); };
		
		Action<string,string> onFailed = (loc,error) =>  { done(); CACHE_REWARDED_VIDEO_END(false,loc); };

		done = () => {
			CB.NoPlugin.didCacheRewardedVideoEvent -= onCached;
			CB.NoPlugin.didFailToLoadRewardedVideoEvent -= onFailed;
		};
		
		CB.NoPlugin.didCacheRewardedVideoEvent += onCached;
		CB.NoPlugin.didFailToLoadRewardedVideoEvent += onFailed;
		
		CB.NoPlugin.cacheRewardedVideo(location);
	}
	
	public override bool IsRewardedVideoCached(string location)
	{
		return CB.NoPlugin.hasCachedRewardedVideo(location);
	}
	
	public override bool ShowRewardedVideo(string location, Action<int> onCompletionAction)
	{
		if ( IsRewardedVideoCached(location) )
		{
			SHOW_REWARDED_VIDEO_BEGIN(location, onCompletionAction);

			Action done = null;
			// Captured by both lambdas: onComplete stores the reward and onFinished passes it on,
			// so it stays 0 if no completion event came.
			int reward = 0;
			Action<int> onComplete = (r) => { reward = r; };
			Action<string, string> onFinished = (loc, s) =>
			{ if ( s == "close" ) { done(); SHOW_REWARDED_VIDEO_END(reward); } };

			done = () =>
			{
				CB.NoPlugin.didCompleteRewardedVideoEvent -= onComplete;
				CB.NoPlugin.didFinishRewardedVideoEvent -= onFinished;
			};
			
			CB.NoPlugin.didCompleteRewardedVideoEvent += onComplete;
			CB.NoPlugin.didFinishRewardedVideoEvent += onFinished;
			CB.NoPlugin.showRewardedVideo(location);
			
			return true;
		}
		
		return false;
	}
}
