/*
 * Wraps the AdWaterfall singleton for the rest of the game. Awake publishes this component as
 * Ads.instance, and Start hands AdWaterfallInit to the waterfall, which fills in banner,
 * interstitial and rewarded-video settings. The show methods use the MainMenu placement and then
 * invoke the action last stored through the matching setter, whatever result flag the waterfall
 * passes back. SupressBanners is given to the waterfall as the check for hiding banners.
 */
using Common;
using System;
using UnityEngine;

public class Ads : MonoBehaviour
{
	public static Ads instance { get; private set; }

	void Awake ()
	{
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		AdWaterfall.Instance.SetInitFunc (AdWaterfallInit);
	}

	/// <summary>
	/// Only one action per ad type is kept; each setter call replaces the previous one, and a null
	/// action means the completion callback does nothing.
	/// </summary>
	Action interstitialAdPlayed;
	Action videoAdPlayed;

	public void SetInterstitialOnCompleteAction (Action action)
	{
		interstitialAdPlayed = action;
	}

	public bool IsAnInterstitialAdAvailable ()
	{
		return AdWaterfall.Instance.CanShowInterstitial ();
	}

	public bool ShowAnInterstitialAd ()
	{
		// Returns the waterfall's own result; the callback ignores ret, so the stored action runs
		// on every completion.
		return AdWaterfall.Instance.ShowInterstitial (AdWaterfall.PlacementTag.MainMenu, (bool ret) => {
			if (interstitialAdPlayed != null) { interstitialAdPlayed(); }
		});
	}

	public void SetVideoOnCompleteAction (Action action)
	{
		videoAdPlayed = action;
	}

    public bool ShowAVideoAd()
	{
        return AdWaterfall.Instance.ShowRewardedVideo(AdWaterfall.PlacementTag.MainMenu, (bool ret) => {
            if (videoAdPlayed != null) { videoAdPlayed(); }
        });
    }

    public bool IsAVideoAdAvailable()
	{
        return AdWaterfall.Instance.CanShowRewardedVideo();
    }

    /// <summary>
    /// It always reports success once all three ad types are configured.
    /// </summary>
    private bool AdWaterfallInit (AdWaterfall.Settings settings)
	{
		AdWaterfallBannerInit (settings);
		AdWaterfallInterstitialInit (settings);
		AdWaterfallRewardedVideoInit (settings);

		return true;
	}

	private void AdWaterfallBannerInit (AdWaterfall.Settings settings)
	{
		// Banners show at the top, each one for 30 seconds, with no interval between them.
		settings.banner.position = Common.AdWaterfall.Settings.BannerPosition.Top;
		settings.banner.duration = 30f;
		settings.banner.interval = 0f;
		settings.banner.supressFunc = SupressBanners;
	
		// Both networks start at priority 1, and a config value of exactly 0 switches one off. For
		// example, AmazonBannersOn=0 and IronSourceBannersOn=2 give Amazon priority 0 and
		// ironSource priority 1.
		int ironSyrcePrio = 1;
		int amazonPrio =1;

		int amazonOn = Supersonic.ConfigHandler.GetInt("AmazonBannersOn");
		int ironOn = Supersonic.ConfigHandler.GetInt("IronSourceBannersOn");

		if(amazonOn == 0) {
			amazonPrio = 0;
		}

		if(ironOn == 0){
			ironSyrcePrio = 0;
		}

		settings.banner.amazon.SetPriority (amazonPrio);
		settings.banner.ironSource.SetPriority (ironSyrcePrio);
	}

	/// <summary>
	/// Conditions are checked in order and the first match returns true. Banners show only when
	/// none applies, which includes the player having beaten the first puzzle.
	/// </summary>
	private bool SupressBanners()
	{
		if (PlayerProgress.GetNoAdverts() == 1)	// disabled by IAP
		{
			return true;
		}

		if (PlayerProgress.GetSuppressBanners() == 1) // disabled in code
		{
			return true;
		}
		
		if (AdWaterfall.Instance.IsShowingRewardedVideo)
		{
			return true;
		}
		
		if (AdWaterfall.Instance.IsShowingInterstitial)
		{
			return true;
		}
		
		if (HS.Instance.IsSessionActive)
		{
			return true;
		}
		
		if (MoreGames.IsVisible())
		{
			return true;
		}
		
		if (TJManager.system.isShowingPlacement) // session in progress
		{
			return true;
		}
		
		if (!PlayerProgress.HasPlayerBeatenFirstPuzzle()) // first game not complete
		{
			return true;
		}
		
		return false;
	}
	
	private void AdWaterfallInterstitialInit (AdWaterfall.Settings settings)
	{
		Int32 chartboostOn 		= PlayerProgress.GetChartboostInterstitialOn();
		Int32 amazonOn 			= PlayerProgress.GetAmazonInterstitialOn();
		Int32 iromSourceOn 		= PlayerProgress.GetIronSourceInterstitialOn();

		// The Chartboost interstitial priority is set to 0 whatever PlayerProgress stores, while
		// the Amazon and ironSource priorities are taken as stored.
		chartboostOn = 0;

		settings.interstitial.amazon.SetPriority (amazonOn);

		settings.interstitial.chartboost.SetPriority (chartboostOn);
		settings.interstitial.chartboost.AddLocation ("MainMenu");

		settings.interstitial.ironSource.SetPriority (iromSourceOn);
	}

	private void AdWaterfallRewardedVideoInit (AdWaterfall.Settings settings)
	{
		Int32 vunglePrio = PlayerProgress.GetVungleRewardedAdsPriority();
		Int32 chartboostPrio = PlayerProgress.GetChartboostRewardedAdsPriority();
		Int32 ironSourcePrio = PlayerProgress.GetIronSourceRewardedAdsPriority();

		// The Vungle and Chartboost priorities are set to 0 here, so only the stored ironSource
		// priority reaches the settings.
		vunglePrio = 0;
		chartboostPrio = 0;

		settings.rewardedVideo.chartboost.SetPriority (chartboostPrio);
		settings.rewardedVideo.chartboost.AddLocation ("Rewarded Video");

		settings.rewardedVideo.vungle.SetPriority (vunglePrio);
		
		settings.rewardedVideo.ironSource.SetPriority (ironSourcePrio);
	}
}
