/*
 * Drives Amazon Mobile Ads to fulfil the AMASystem contract. Init pushes the settings into the SDK
 * and registers the SDK listeners. Each load or show request starts a coroutine that opens the
 * base BEGIN step, makes or awaits the SDK request, and then waits each frame on a done flag. The
 * SDK listeners run the matching END step and set that flag, which ends the coroutine. As a
 * result, every callback is delivered from a listener and never from the request call itself.
 */
using System;
using System.Collections;
using com.amazon.mas.cpt.ads;
using UnityEngine;

public abstract class CommonAMA : AMASystem
{

	/// <summary>
	/// Holds the floating banner while one exists; RemoveBanner treats null as meaning there is
	/// nothing to close.
	/// </summary>
	Ad banner = null;
	Ad interstitial = null;
	


		void Start()
		{

		}
		
		public override void Init()
	{
		INIT();

		ApplicationKey appKey = new ApplicationKey();
		appKey.StringValue = settings.key;
		AmazonMobileAdsImpl.Instance.SetApplicationKey(appKey);
		
		ShouldEnable logging = new ShouldEnable();
		// SDK logging needs both the settings flag and a debug build, so release builds never turn
		// it on.
		logging.BooleanValue = settings.amazonLogging && Debug.isDebugBuild;
		AmazonMobileAdsImpl.Instance.EnableLogging(logging);
		
		ShouldEnable testing = new ShouldEnable();
		testing.BooleanValue = settings.testAds;
		AmazonMobileAdsImpl.Instance.EnableTesting(testing);
		
		ShouldEnable geoloc = new ShouldEnable();
		geoloc.BooleanValue = settings.locationEnabled;
		AmazonMobileAdsImpl.Instance.EnableGeoLocation(geoloc);

		// Without these listeners, the coroutines below never see their done flag set and keep
		// waiting.
		AmazonMobileAdsImpl.Instance.AddAdLoadedListener(OnAdLoaded);
		AmazonMobileAdsImpl.Instance.AddAdFailedToLoadListener(OnAdFailedToLoad);
		AmazonMobileAdsImpl.Instance.AddAdDismissedListener(OnAdDismissed);
		AmazonMobileAdsImpl.Instance.AddAdCollapsedListener(OnAdCollapsed);
		AmazonMobileAdsImpl.Instance.AddAdExpandedListener(OnAdExpanded);
		AmazonMobileAdsImpl.Instance.AddAdResizedListener(OnAdResized);
	}
	
		public override bool LoadAndShowBanner(AMA.BannerPosition position, Action<bool> onCompletionAction)
		{
		// Always returns true; the real outcome arrives later through the callback once a load
		// listener fires.
		StartCoroutine(LoadAndShowBannerCR(position, onCompletionAction));
				return true;
		}

	public override bool RemoveBanner()
	{
		if( banner != null )
		{
			REMOVE_BANNER();
			AmazonMobileAdsImpl.Instance.CloseFloatingBannerAd(banner);
			banner = null;
			return true;
		}
		return false;
	}

		public override bool LoadInterstitial(Action<bool> onCompletionAction)
		{
		// If an interstitial is already ready, it is not reloaded, and the call returns false
		// without invoking the callback.
		if( !IsInterstitialLoaded() )
		{

			interstitial = AmazonMobileAdsImpl.Instance.CreateInterstitialAd();
			if( interstitial == null ) return false;
			
			// The coroutine starts only when the SDK accepts the load request; a refused request
			// returns false and the callback is never called.
			if ( AmazonMobileAdsImpl.Instance.LoadInterstitialAd().BooleanValue )
			{
				StartCoroutine(LoadInterstitialCR(onCompletionAction));
				return true;
			}
			return false;
		}
		return false;
	}

	/// <summary>
	/// Each flag starts true so that nothing is waiting before the first request; a coroutine
	/// lowers its flag and a listener raises it again.
	/// </summary>
	bool doneLoadingBanner = true, doneLoadingInterstitial = true, doneShowingInterstitial = true;

	public override bool IsInterstitialLoaded()
	{
		return AmazonMobileAdsImpl.Instance.IsInterstitialAdReady().BooleanValue;
	}
	
		public override bool ShowInterstitial(Action onCompletionAction)
		{
		// Only a ready interstitial is shown, and the show ends when OnAdDismissed fires, not when
		// the ad is displayed.
		if ( IsInterstitialLoaded() )
		{
			if ( AmazonMobileAdsImpl.Instance.ShowInterstitialAd().BooleanValue )
			{
				StartCoroutine(ShowInterstitialCR(onCompletionAction));
				return true;
			}
			return false;
		}
		return false;
	}

	IEnumerator LoadAndShowBannerCR( AMA.BannerPosition position, Action<bool> onCompletionAction )
	{
		LOAD_AND_SHOW_BANNER_BEGIN(position, onCompletionAction);

		doneLoadingBanner = false;
			
		Placement placement = new Placement();
		// Any position other than Bottom docks the banner at the top.
		placement.Dock = position == AMA.BannerPosition.Bottom ? Dock.BOTTOM : Dock.TOP;
		placement.HorizontalAlign = HorizontalAlign.CENTER;
		placement.AdFit = AdFit.FIT_AD_SIZE;
		banner = AmazonMobileAdsImpl.Instance.CreateFloatingBannerAd(placement);
		
		AmazonMobileAdsImpl.Instance.LoadAndShowFloatingBannerAd(banner);

		// Waits until OnAdLoaded or OnAdFailedToLoad reports a banner; the END step has already
		// run inside that listener.
		while(!doneLoadingBanner)
		{
			yield return null;
		}
	}

	IEnumerator LoadInterstitialCR( Action<bool> onCompletionAction )
	{
		LOAD_INTERSTITIAL_BEGIN(onCompletionAction);

		doneLoadingInterstitial = false;

		while(!doneLoadingInterstitial)
		{
			yield return null;
		}
	}

	IEnumerator ShowInterstitialCR( Action onCompletionAction )
	{
		SHOW_INTERSTITIAL_BEGIN(onCompletionAction);
		
		doneShowingInterstitial = false;

		while(!doneShowingInterstitial)
		{
			yield return null;
		}
	}
	
	
	void OnAdLoaded(Ad ad)
	{
		
		
		// The listener is shared by all ads, so the ad type decides which pending request it
		// completes; any other type changes nothing.
		if (ad.AdType == AdType.BANNER)
		{
			LOAD_AND_SHOW_BANNER_END(true);
			doneLoadingBanner = true;
		}
		if (ad.AdType == AdType.INTERSTITIAL)
		{

				LOAD_INTERSTITIAL_END(true);
				doneLoadingInterstitial = true;
			}
	}
	
	void OnAdFailedToLoad(Ad ad)
	{
		
		
		if (ad.AdType == AdType.BANNER)
		{
			LOAD_AND_SHOW_BANNER_END(false);
			doneLoadingBanner = true;
		}
		if (ad.AdType == AdType.INTERSTITIAL)
		{

			LOAD_INTERSTITIAL_END(false);
			doneLoadingInterstitial = true;
		}
	}
	
	void OnAdDismissed(Ad ad)
	{
		

		if (ad.AdType == AdType.INTERSTITIAL)
		{

			SHOW_INTERSTITIAL_END();
			doneShowingInterstitial = true;
		}
	}

	void OnAdCollapsed(Ad ad)
	{
		
	}
	
	void OnAdExpanded(Ad ad)
	{
		
	}
	
	void OnAdResized(AdPosition pos)
	{
		

	}
}
