// Stand-in for the IronSource mediation plugin (IronSource.Agent, IronSourceEvents and its value
// types). No network is reached: after init a rewarded video and an offerwall are available at once,
// an interstitial or banner loads on the next frame, and a shown ad reports itself closed (a rewarded
// video first reports the reward) through IronSourceEvents on a later frame, like the native plugin.
// No placement is capped. The banner position enum is the game's own copy (src/IronSourceBannerPosition.cs),
// so it is taken here as an Enum.
using System;
using System.Collections.Generic;
using SdkStandIns;

public static class IronSource
{
	/// <summary>Reward reported for every placement (the dashboard setting of the real service).</summary>
	public static string rewardName = "Reward";
	public static int rewardAmount = 1;

	public static IronSourceIAgent Agent { get; } = new IronSourceIAgent();
}

public static class IronSourceAdUnits
{
	public const string REWARDED_VIDEO = "rewardedvideo";
	public const string INTERSTITIAL = "interstitial";
	public const string OFFERWALL = "offerwall";
	public const string BANNER = "banner";
}

public class IronSourceBannerSize
{
	public static readonly IronSourceBannerSize BANNER = new IronSourceBannerSize("BANNER");
	public static readonly IronSourceBannerSize SMART = new IronSourceBannerSize("SMART");

	public string Description { get; private set; }

	IronSourceBannerSize(string description)
	{
		Description = description;
	}
}

public class IronSourceConfig
{
	public static IronSourceConfig Instance { get; } = new IronSourceConfig();

	public bool clientSideCallbacks { get; private set; }

	public void setClientSideCallbacks(bool status)
	{
		clientSideCallbacks = status;
	}
}

public class IronSourceError
{
	public int code { get; private set; }
	public string description { get; private set; }

	public IronSourceError(int code, string description)
	{
		this.code = code;
		this.description = description;
	}

	public override string ToString()
	{
		return code + " : " + description;
	}
}

public class IronSourcePlacement
{
	readonly string placementName;
	readonly string rewardName;
	readonly int rewardAmount;

	public IronSourcePlacement(string placementName, string rewardName, int rewardAmount)
	{
		this.placementName = placementName;
		this.rewardName = rewardName;
		this.rewardAmount = rewardAmount;
	}

	public string getRewardName()
	{
		return rewardName;
	}

	public int getRewardAmount()
	{
		return rewardAmount;
	}

	public override string ToString()
	{
		return placementName + " : " + rewardName + " : " + rewardAmount;
	}
}

public class IronSourceSegment
{
	public int isPaying = -1;
	public int level = -1;
	public Dictionary<string, string> customs = new Dictionary<string, string>();

	public void setCustom(string key, string value)
	{
		customs[key] = value;
	}
}

public static class IronSourceEvents
{
	/// <summary>
	/// Nothing in this stub raises these events: segment received, interstitial load failure and
	/// click, the banner's load failure, click, screen and left-application events, or either
	/// offerwall credit event. A load therefore never fails here.
	/// </summary>
	public static event Action<string> onSegmentReceivedEvent;

	public static event Action onRewardedVideoAdOpenedEvent;
	public static event Action onRewardedVideoAdClosedEvent;
	public static event Action onRewardedVideoAdStartedEvent;
	public static event Action onRewardedVideoAdEndedEvent;
	public static event Action<bool> onRewardedVideoAvailabilityChangedEvent;
	public static event Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
	public static event Action<IronSourceError> onRewardedVideoAdShowFailedEvent;

	public static event Action onInterstitialAdReadyEvent;
	public static event Action<IronSourceError> onInterstitialAdLoadFailedEvent;
	public static event Action onInterstitialAdShowSucceededEvent;
	public static event Action<IronSourceError> onInterstitialAdShowFailedEvent;
	public static event Action onInterstitialAdClickedEvent;
	public static event Action onInterstitialAdOpenedEvent;
	public static event Action onInterstitialAdClosedEvent;

	public static event Action onBannerAdLoadedEvent;
	public static event Action<IronSourceError> onBannerAdLoadFailedEvent;
	public static event Action onBannerAdClickedEvent;
	public static event Action onBannerAdScreenPresentedEvent;
	public static event Action onBannerAdScreenDismissedEvent;
	public static event Action onBannerAdLeftApplicationEvent;

	public static event Action<bool> onOfferwallAvailableEvent;
	public static event Action onOfferwallOpenedEvent;
	public static event Action<IronSourceError> onOfferwallShowFailedEvent;
	public static event Action onOfferwallClosedEvent;
	public static event Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
	public static event Action<IronSourceError> onGetOfferwallCreditsFailedEvent;

	static void Raise(Action e) { if (e != null) e(); }
	static void Raise<T>(Action<T> e, T value) { if (e != null) e(value); }

	internal static void RewardedVideoAvailable(bool available) { Raise(onRewardedVideoAvailabilityChangedEvent, available); }
	internal static void OfferwallAvailable(bool available) { Raise(onOfferwallAvailableEvent, available); }
	internal static void InterstitialReady() { Raise(onInterstitialAdReadyEvent); }
	internal static void BannerLoaded() { Raise(onBannerAdLoadedEvent); }

	internal static void InterstitialShown()
	{
		Raise(onInterstitialAdOpenedEvent);
		Raise(onInterstitialAdShowSucceededEvent);
		Raise(onInterstitialAdClosedEvent);
	}

	internal static void InterstitialShowFailed(IronSourceError error) { Raise(onInterstitialAdShowFailedEvent, error); }

	internal static void RewardedVideoShown(IronSourcePlacement placement)
	{
		Raise(onRewardedVideoAdOpenedEvent);
		Raise(onRewardedVideoAdStartedEvent);
		Raise(onRewardedVideoAdEndedEvent);
		Raise(onRewardedVideoAdRewardedEvent, placement);
		Raise(onRewardedVideoAdClosedEvent);
	}

	internal static void RewardedVideoShowFailed(IronSourceError error) { Raise(onRewardedVideoAdShowFailedEvent, error); }

	internal static void OfferwallShown()
	{
		Raise(onOfferwallOpenedEvent);
		Raise(onOfferwallClosedEvent);
	}

	internal static void OfferwallShowFailed(IronSourceError error) { Raise(onOfferwallShowFailedEvent, error); }
}

public class IronSourceIAgent
{
	const string DefaultPlacement = "DefaultPlacement";

	public string appKey { get; private set; }
	public string[] adUnits { get; private set; }
	public bool? consent { get; private set; }
	public IronSourceSegment segment { get; private set; }
	public bool isPaused { get; private set; }
	public bool tracksNetworkState { get; private set; }
	public bool adaptersDebug { get; private set; }
	public bool isBannerShowing { get; private set; }
	/// <summary>Ads shown, as "interstitial:&lt;placement&gt;", "rewardedvideo:&lt;placement&gt;", "offerwall:&lt;placement&gt;", "banner:&lt;placement&gt;".</summary>
	public readonly List<string> shown = new List<string>();

	bool initialised;
	bool interstitialLoaded;

	bool Has(string adUnit)
	{
		return initialised && Array.IndexOf(adUnits, adUnit) >= 0;
	}

	/// <summary>
	/// An ad unit not listed here stays unavailable in this stub. Calling init with only an app key
	/// therefore lists none, and nothing becomes available, whereas the real plugin initialises
	/// every ad unit in that case.
	/// </summary>
	public void init(string appKey, params string[] adUnits)
	{
		this.appKey = appKey;
		this.adUnits = adUnits;
		initialised = true;
		SdkRunner.Later(() =>
		{
			if (Has(IronSourceAdUnits.REWARDED_VIDEO))
				IronSourceEvents.RewardedVideoAvailable(true);
			if (Has(IronSourceAdUnits.OFFERWALL))
				IronSourceEvents.OfferwallAvailable(true);
		});
	}

	public void setConsent(bool consent) { this.consent = consent; }
	public void setSegment(IronSourceSegment segment) { this.segment = segment; }
	/// <summary>
	/// Only the flag is recorded; the real plugin pauses and resumes its native SDK on this call.
	/// </summary>
	public void onApplicationPause(bool pause) { isPaused = pause; }
	public void shouldTrackNetworkState(bool track) { tracksNetworkState = track; }
	public void setAdaptersDebug(bool enabled) { adaptersDebug = enabled; }

	public IronSourcePlacement getPlacementInfo(string placementName)
	{
		return new IronSourcePlacement(placementName, IronSource.rewardName, IronSource.rewardAmount);
	}

	public bool isBannerPlacementCapped(string placementName) { return false; }
	public bool isInterstitialPlacementCapped(string placementName) { return false; }
	public bool isRewardedVideoPlacementCapped(string placementName) { return false; }

	public void loadBanner(IronSourceBannerSize size, Enum position)
	{
		loadBanner(size, position, DefaultPlacement);
	}

	/// <summary>
	/// Size and position are ignored and nothing is drawn; the banner simply counts as showing once
	/// the next frame reports it loaded.
	/// </summary>
	public void loadBanner(IronSourceBannerSize size, Enum position, string placementName)
	{
		SdkRunner.Later(() =>
		{
			isBannerShowing = true;
			shown.Add("banner:" + placementName);
			IronSourceEvents.BannerLoaded();
		});
	}

	public void destroyBanner()
	{
		isBannerShowing = false;
	}

	public void loadInterstitial()
	{
		SdkRunner.Later(() =>
		{
			interstitialLoaded = true;
			IronSourceEvents.InterstitialReady();
		});
	}

	public void showInterstitial()
	{
		showInterstitial(DefaultPlacement);
	}

	public void showInterstitial(string placementName)
	{
		bool loaded = interstitialLoaded;
		interstitialLoaded = false;
		SdkRunner.Later(() =>
		{
			if (!loaded)
			{
				IronSourceEvents.InterstitialShowFailed(new IronSourceError(509, "No ads to show"));
				return;
			}
			shown.Add("interstitial:" + placementName);
			IronSourceEvents.InterstitialShown();
		});
	}

	public bool isRewardedVideoAvailable()
	{
		return Has(IronSourceAdUnits.REWARDED_VIDEO);
	}

	public void showRewardedVideo()
	{
		showRewardedVideo(DefaultPlacement);
	}

	/// <summary>
	/// Unlike the real plugin, no availability change is reported around a show, so the same
	/// rewarded video stays available and can be shown again at once.
	/// </summary>
	public void showRewardedVideo(string placementName)
	{
		bool available = isRewardedVideoAvailable();
		SdkRunner.Later(() =>
		{
			if (!available)
			{
				IronSourceEvents.RewardedVideoShowFailed(new IronSourceError(509, "No ads to show"));
				return;
			}
			shown.Add("rewardedvideo:" + placementName);
			IronSourceEvents.RewardedVideoShown(getPlacementInfo(placementName));
		});
	}

	public bool isOfferwallAvailable()
	{
		return Has(IronSourceAdUnits.OFFERWALL);
	}

	public void showOfferwall()
	{
		showOfferwall(DefaultPlacement);
	}

	public void showOfferwall(string placementName)
	{
		bool available = isOfferwallAvailable();
		SdkRunner.Later(() =>
		{
			if (!available)
			{
				IronSourceEvents.OfferwallShowFailed(new IronSourceError(509, "No offerwall to show"));
				return;
			}
			shown.Add("offerwall:" + placementName);
			IronSourceEvents.OfferwallShown();
		});
	}

	/// <summary>The stand-in has no offerwall credits to report, so no credit event follows.</summary>
	public void getOfferwallCredits()
	{
	}
}
