// Stand-in for the Amazon Mobile Ads Unity plugin (namespace com.amazon.mas.cpt.ads). No network is
// reached: an interstitial or floating banner loads at once and reports it through the loaded
// listeners on the next frame; a shown interstitial reports itself dismissed on the next frame.
using System.Collections.Generic;
using SdkStandIns;

namespace com.amazon.mas.cpt.ads
{
	public enum AdType { BANNER, INTERSTITIAL }
	public enum AdFit { FIT_AD_SIZE }
	public enum Dock { TOP, BOTTOM }
	public enum HorizontalAlign { CENTER }

	public class Ad
	{
		public long Identifier { get; set; }
		public AdType AdType { get; set; }
	}

	public class AdPosition
	{
	}

	public class ApplicationKey { public string StringValue { get; set; } }
	public class ShouldEnable { public bool BooleanValue { get; set; } }
	public class LoadingStarted { public bool BooleanValue { get; set; } }
	public class IsReady { public bool BooleanValue { get; set; } }
	public class AdShown { public bool BooleanValue { get; set; } }

	public class Placement
	{
		public Dock Dock { get; set; }
		public HorizontalAlign HorizontalAlign { get; set; }
		public AdFit AdFit { get; set; }
	}

	public delegate void AdLoadedDelegate(Ad ad);
	public delegate void AdFailedToLoadDelegate(Ad ad);
	public delegate void AdDismissedDelegate(Ad ad);
	public delegate void AdCollapsedDelegate(Ad ad);
	public delegate void AdExpandedDelegate(Ad ad);
	public delegate void AdResizedDelegate(AdPosition position);

	public static class AmazonMobileAdsImpl
	{
		public static AmazonMobileAds Instance { get; } = new AmazonMobileAds();
	}

	public class AmazonMobileAds
	{
		/// <summary>
		/// These settings are only recorded; logging, testing and geolocation change nothing in
		/// this stub's behaviour.
		/// </summary>
		public string applicationKey { get; private set; }
		public bool logging { get; private set; }
		public bool testing { get; private set; }
		public bool geoLocation { get; private set; }
		/// <summary>Floating banners loaded and not closed.</summary>
		public readonly List<Ad> banners = new List<Ad>();
		public int interstitialsShown { get; private set; }

		long lastId;
		Ad interstitial;
		bool interstitialReady;

		/// <summary>
		/// The failed-to-load, collapsed, expanded and resized listeners are stored but never
		/// raised here, so a load never fails in this stub.
		/// </summary>
		event AdLoadedDelegate loaded;
		event AdFailedToLoadDelegate failedToLoad;
		event AdDismissedDelegate dismissed;
		event AdCollapsedDelegate collapsed;
		event AdExpandedDelegate expanded;
		event AdResizedDelegate resized;

		public void SetApplicationKey(ApplicationKey key) { applicationKey = key.StringValue; }
		public void EnableLogging(ShouldEnable enable) { logging = enable.BooleanValue; }
		public void EnableTesting(ShouldEnable enable) { testing = enable.BooleanValue; }
		public void EnableGeoLocation(ShouldEnable enable) { geoLocation = enable.BooleanValue; }

		public void AddAdLoadedListener(AdLoadedDelegate listener) { loaded += listener; }
		public void AddAdFailedToLoadListener(AdFailedToLoadDelegate listener) { failedToLoad += listener; }
		public void AddAdDismissedListener(AdDismissedDelegate listener) { dismissed += listener; }
		public void AddAdCollapsedListener(AdCollapsedDelegate listener) { collapsed += listener; }
		public void AddAdExpandedListener(AdExpandedDelegate listener) { expanded += listener; }
		public void AddAdResizedListener(AdResizedDelegate listener) { resized += listener; }

		Ad NewAd(AdType type)
		{
			var ad = new Ad();
			ad.Identifier = ++lastId;
			ad.AdType = type;
			return ad;
		}

		void Loaded(Ad ad)
		{
			if (loaded != null)
				loaded(ad);
		}

		/// <summary>
		/// The placement is ignored here, while the real plugin uses it to dock and align the
		/// banner.
		/// </summary>
		public Ad CreateFloatingBannerAd(Placement placement)
		{
			return NewAd(AdType.BANNER);
		}

		public LoadingStarted LoadAndShowFloatingBannerAd(Ad ad)
		{
			SdkRunner.Later(() =>
			{
				banners.Add(ad);
				Loaded(ad);
			});
			var result = new LoadingStarted();
			result.BooleanValue = true;
			return result;
		}

		public void CloseFloatingBannerAd(Ad ad)
		{
			banners.Remove(ad);
		}

		public Ad CreateInterstitialAd()
		{
			interstitial = NewAd(AdType.INTERSTITIAL);
			interstitialReady = false;
			return interstitial;
		}

		public LoadingStarted LoadInterstitialAd()
		{
			var result = new LoadingStarted();
			result.BooleanValue = interstitial != null;
			if (interstitial != null)
			{
				Ad ad = interstitial;
				SdkRunner.Later(() =>
				{
					if (ad != interstitial)
						return;
					interstitialReady = true;
					Loaded(ad);
				});
			}
			return result;
		}

		public IsReady IsInterstitialAdReady()
		{
			var result = new IsReady();
			result.BooleanValue = interstitialReady;
			return result;
		}

		public AdShown ShowInterstitialAd()
		{
			var result = new AdShown();
			result.BooleanValue = interstitialReady;
			if (interstitialReady)
			{
				Ad ad = interstitial;
				interstitialReady = false;
				interstitial = null;
				interstitialsShown++;
				SdkRunner.Later(() =>
				{
					if (dismissed != null)
						dismissed(ad);
				});
			}
			return result;
		}
	}
}
