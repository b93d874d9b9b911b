/*
 * Base class for the ad back ends. Its public methods are virtual defaults that refuse every
 * request, and subclasses wrap each network operation in one of the protected BEGIN/END pairs.
 * BEGIN stores the caller's callback and raises the matching loading or showing flag. END lowers
 * the flag, invokes the stored callback once and then drops it, so a repeated END calls nothing.
 * Only one pending callback is held per operation kind, so a new BEGIN replaces an earlier one.
 */
using System;
using UnityEngine;

public abstract class AMASystem : MonoBehaviour
{
		Action<bool> _loadBannerAction;
	public bool isLoadingBanner { get; private set; }
	public bool isShowingBanner { get; private set; }
		
		public bool isLoadingInterstitial { get; private set; }
		Action<bool> _loadInterstitialAction;
		public bool isShowingInterstitial { get; private set; }
		Action _showInterstitialAction;

	
		/// <summary>
		/// True only when the runtime type is exactly DummyAMA; a subclass of DummyAMA would report
		/// false.
		/// </summary>
		public bool isDummy { get { return this.GetType () == typeof(DummyAMA); } }
		public AMAManager.Settings settings { get; set; }

	
		/*
		 * http://docs.developer.amazon.com/mobile-ads/docs/amazon-mobile-ads-sdk-for-android
		 * https://developers.google.com/android/reference/com/google/android/gms/ads/AdView
		 * http://fabric.io/kits/android/mopub/about
		 * http://mopub.github.io/mopub-android-sdk/com/mopub/mobileads/MoPubView.html
		 */
		protected virtual void Awake()
		{


		isShowingInterstitial = isLoadingInterstitial = false;
		isShowingBanner = isLoadingBanner = false;
		}

	public virtual void Init()
	{
	}
	
		/// <summary>
		/// The base version returns false and never invokes the callback.
		/// </summary>
		public virtual bool LoadAndShowBanner(AMA.BannerPosition position, Action<bool> onCompletionAction)
		{
				return false;
		}

	public virtual bool RemoveBanner()
		{
				return false;
		}

		public virtual bool LoadInterstitial(Action<bool> onCompletionAction)
		{
				return false;
		}

	public virtual bool IsInterstitialLoaded()
	{
		return false;
	}
	
		public virtual bool ShowInterstitial(Action onCompletionAction)
		{
				return false;
		}



		protected void INIT()
		{

	}
	
		protected void LOAD_AND_SHOW_BANNER_BEGIN(AMA.BannerPosition position, Action<bool> action)
	{
				_loadBannerAction = action;
		isLoadingBanner = true;
		// A banner that is still loading is not yet showing; END sets the showing flag from the
		// load result.
		isShowingBanner = false;
	}
	
		protected void LOAD_AND_SHOW_BANNER_END(bool success)
	{
				bool infoLogging = settings.infoLogging;
		isLoadingBanner = false;
		isShowingBanner = success;
		
		// The callback is cleared before it runs, so a later END for the same banner does not call
		// it a second time.
		Action<bool> action = _loadBannerAction;
		_loadBannerAction = null;
		if( action != null ) action(success);
	}

	protected void REMOVE_BANNER()
	{

		isShowingBanner = false;
	}

	protected void LOAD_INTERSTITIAL_BEGIN(Action<bool> action)
	{

				_loadInterstitialAction = action;
		isLoadingInterstitial = true;
	}
	
	protected void LOAD_INTERSTITIAL_END(bool success)
	{

				bool infoLogging = settings.infoLogging;
				isLoadingInterstitial = false;
				if( _loadInterstitialAction != null ) _loadInterstitialAction(success);
				_loadInterstitialAction = null;
		}

	protected void SHOW_INTERSTITIAL_BEGIN(Action action)
	{

				_showInterstitialAction = action;
		// Unlike the banner, showing an interstitial is tracked separately from loading, and this
		// flag stays up until SHOW_INTERSTITIAL_END.
		isShowingInterstitial = true;
	}
	
	protected void SHOW_INTERSTITIAL_END()
	{

				bool infoLogging = settings.infoLogging;

				isShowingInterstitial = false;
				if( _showInterstitialAction != null ) _showInterstitialAction();
		_showInterstitialAction = null;
	}
	
	
}
