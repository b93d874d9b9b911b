using UnityEngine.Serialization;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;
using Common;

namespace Common
{
	/// <summary>
	/// Wrapper around IronSources plugin.
	/// </summary>
	public class IS : MonoBehaviour
	{
		#region types
		[System.Serializable]
		public class EditorBehaviour
		{
			public bool loadBannerSuccess = true;
			public int loadBannerFramesDelay = 100;
			public bool isInterstitialAvailable = true;
			public bool isRewardedVideoAvailable = true;
			public string placementRewardName = "Reward";
			public int placementRewardAmount = 1;
		}

		[System.Serializable]
		public class Settings
		{
			public bool disabled;

			public string appKey;

			[Tooltip("If non-zero then smart banners will not be used above the specified aspect ratio (larger/smaller).")]
			public float smartBannerMaxAspectRatio = 0;

			[Tooltip("If set then initialisation will wait for call to SetSegment.")]
			public bool segments = false;


			// Development build and above only

			[Header("Development build")]
			public bool validateIntegration = false;
			public bool mediationDebugLogs = false;
			public bool debugLogging = true;
		}

		public class Segment
		{
			public int? Level = null;
			public bool? IsPaying = null;
			public Dictionary<string,string> Custom = new Dictionary<string, string>();
		}

		public enum BannerPosition
		{
			Top,
			Bottom
		}

		enum ConsentSetting { DoNotSet, SetTrue, SetFalse }
		#endregion
		#region Unity editor fields
		[SerializeField] ConsentSetting consentSetting = ConsentSetting.DoNotSet;
		public EditorBehaviour editorBehaviour;
		public Settings editor;
		public Settings iOS;
		public Settings google;
		public Settings amazon;
		#endregion

		#region Singleton access
		public static IS Instance { get; private set; }

		public static event Action<bool> OnRewardedVideoAvailabilityChangedEvent;

		public bool isInitialised { get; private set; }
		#endregion

		#region Segment
		public string segmentName { get; private set; } = null;

		IronSourceSegment segment;
		#endregion

		#region Event flags
		// Set by the plugin callbacks, handled on the main thread in Update
		string onSegmentReceivedEvent;

		bool? onBannerAdLoadedEvent;
		IronSourceError onBannerAdLoadFailedEvent;
		bool? onBannerAdClickedEvent;
		bool? onBannerAdScreenPresentedEvent;
		bool? onBannerAdScreenDismissedEvent;
		bool? onBannerAdLeftApplicationEvent;

		bool? onInterstitialAdReadyEvent;
		IronSourceError onInterstitialAdLoadFailedEvent;
		bool? onInterstitialAdShowSucceededEvent;
		IronSourceError onInterstitialAdShowFailedEvent;
		bool? onInterstitialAdClickedEvent;
		bool? onInterstitialAdOpenedEvent;
		bool? onInterstitialAdClosedEvent;

		bool? onRewardedVideoAdOpenedEvent;
		bool? onRewardedVideoAdClosedEvent;
		bool? onRewardedVideoAvailabilityChangedEvent;
		bool? onRewardedVideoAdStartedEvent;
		bool? onRewardedVideoAdEndedEvent;
		IronSourcePlacement onRewardedVideoAdRewardedEvent;
		IronSourceError onRewardedVideoAdShowFailedEvent;

		bool? offerwallAvailable;
		bool? offerwallOpened;
		IronSourceError offerwallShowFailed;
		bool? offerwallClosed;
		Dictionary<string, object> offerwallAdCredited;
		IronSourceError offerwallCreditsFailed;
		#endregion

		private void Awake()
		{
			// Use singleton design pattern
			Instance = this;

			settings = null;
			if (!google.disabled)
				settings = google;

			isShowingInterstitial = isShowingRewardedVideo = false;
			isLoadingBanner = isShowingBanner = isLoadingInterstitial = false;
		}

		/// <summary>
		/// Initialise the Ironsource plugin.
		/// </summary>
		private IEnumerator Start()
		{
			if (!isDummy)
			{
				IronSourceConfig.Instance.setClientSideCallbacks(true);

				if (settings.segments)
				{
					while (segment == null)
						yield return null;
					IronSource.Agent.setSegment(segment);
					IronSourceEvents.onSegmentReceivedEvent += (s) => onSegmentReceivedEvent = s;
				}

				if (consentSetting == ConsentSetting.SetTrue)
					IronSource.Agent.setConsent(true);
				if (consentSetting == ConsentSetting.SetFalse)
					IronSource.Agent.setConsent(false);

				IronSource.Agent.init(settings.appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.BANNER);
				IronSource.Agent.shouldTrackNetworkState(true);

				// Set up callbacks, updated flags etc.
				IronSourceEvents.onRewardedVideoAdOpenedEvent += (() => onRewardedVideoAdOpenedEvent = true);
				IronSourceEvents.onRewardedVideoAdClosedEvent += (() => onRewardedVideoAdClosedEvent = true);
				IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += delegate (bool available) { onRewardedVideoAvailabilityChangedEvent = available; };

				IronSourceEvents.onRewardedVideoAdStartedEvent += (() => onRewardedVideoAdStartedEvent = true);
				IronSourceEvents.onRewardedVideoAdEndedEvent += (() => onRewardedVideoAdEndedEvent = true);
				IronSourceEvents.onRewardedVideoAdRewardedEvent += (delegate (IronSourcePlacement placement) { onRewardedVideoAdRewardedEvent = placement; });
				IronSourceEvents.onRewardedVideoAdShowFailedEvent += (delegate (IronSourceError error) { onRewardedVideoAdShowFailedEvent = error; });


				IronSourceEvents.onInterstitialAdReadyEvent += (() => onInterstitialAdReadyEvent = true);
				IronSourceEvents.onInterstitialAdLoadFailedEvent += (delegate (IronSourceError error) { onInterstitialAdLoadFailedEvent = error; });
				IronSourceEvents.onInterstitialAdShowSucceededEvent += (() => onInterstitialAdShowSucceededEvent = true);
				IronSourceEvents.onInterstitialAdShowFailedEvent += (delegate (IronSourceError error) { onInterstitialAdShowFailedEvent = error; });
				IronSourceEvents.onInterstitialAdClickedEvent += (() => onInterstitialAdClickedEvent = true);
				IronSourceEvents.onInterstitialAdOpenedEvent += (() => onInterstitialAdOpenedEvent = true);
				IronSourceEvents.onInterstitialAdClosedEvent += (() => onInterstitialAdClosedEvent = true);

				IronSourceEvents.onBannerAdLoadedEvent += (() => onBannerAdLoadedEvent = true);
				IronSourceEvents.onBannerAdLoadFailedEvent += (delegate (IronSourceError error) { onBannerAdLoadFailedEvent = error; });
				IronSourceEvents.onBannerAdClickedEvent += (() => onBannerAdClickedEvent = true);
				IronSourceEvents.onBannerAdScreenPresentedEvent += (() => onBannerAdScreenPresentedEvent = true);
				IronSourceEvents.onBannerAdScreenDismissedEvent += (() => onBannerAdScreenDismissedEvent = true);
				IronSourceEvents.onBannerAdLeftApplicationEvent += (() => onBannerAdLeftApplicationEvent = true);

				// OfferWall
				IronSourceEvents.onOfferwallAvailableEvent += IronSourceEvents_OnOfferwallAvailableEvent;
				IronSourceEvents.onOfferwallOpenedEvent += IronSourceEvents_OnOfferwallOpenedEvent;
				IronSourceEvents.onOfferwallShowFailedEvent += IronSourceEvents_OnOfferwallShowFailedEvent;
				IronSourceEvents.onOfferwallClosedEvent += IronSourceEvents_OnOfferwallClosedEvent;
				IronSourceEvents.onOfferwallAdCreditedEvent += (IronSourceEvents_OnOfferwallAdCreditedEvent);
				IronSourceEvents.onGetOfferwallCreditsFailedEvent += (IronSourceEvents_OnGetOfferwallCreditsFailedEvent);


				IronSource.Agent.setAdaptersDebug(false);

				// Create any caching conroutines
				StartCoroutine(InterstitialCR());

				// Work out banner size
				if (settings.smartBannerMaxAspectRatio > 1)
				{
					float ratio;
					if (Screen.height > Screen.width)
						ratio = (float)Screen.height / Screen.width;
					else
						ratio = (float)Screen.width / Screen.height;

					if (ratio > settings.smartBannerMaxAspectRatio)
						ironSourceBannerSize = IronSourceBannerSize.BANNER;
				}
				isInitialised = true;
			}
			yield return null;
		}
		
		// Offerwall

		private void IronSourceEvents_OnOfferwallAvailableEvent(bool available)
		{
			offerwallAvailable = available;
		}

		private void IronSourceEvents_OnOfferwallOpenedEvent()
		{
			offerwallOpened = true;
		}

		private void IronSourceEvents_OnOfferwallShowFailedEvent(IronSourceError error)
		{
			offerwallShowFailed = error;
		}

		private void IronSourceEvents_OnOfferwallClosedEvent()
		{
			offerwallClosed = true;
		}

		private void IronSourceEvents_OnOfferwallAdCreditedEvent(Dictionary<string, object> dic)
		{
			offerwallAdCredited = dic;
		}

		private void IronSourceEvents_OnGetOfferwallCreditsFailedEvent(IronSourceError error)
		{
			offerwallCreditsFailed = error;
		}

		

		void Update()
		{
			// Use this to make sure callbacks for ad plugins run on main thread
			if (onSegmentReceivedEvent != null)
			{
				segmentName = onSegmentReceivedEvent;
				onSegmentReceivedEvent = null;
			}

			if (onBannerAdLoadedEvent.HasValue)
			{
				BannerAdLoadedEvent();
				onBannerAdLoadedEvent = null;
			}
			if (onBannerAdLoadFailedEvent != null)
			{
				BannerAdLoadFailedEvent(onBannerAdLoadFailedEvent);
				onBannerAdLoadFailedEvent = null;
			}
			if (onBannerAdClickedEvent.HasValue)
			{
				BannerAdClickedEvent();
				onBannerAdClickedEvent = null;
			}
			if (onBannerAdScreenPresentedEvent.HasValue)
			{
				BannerAdScreenPresentedEvent();
				onBannerAdScreenPresentedEvent = null;
			}
			if (onBannerAdScreenDismissedEvent.HasValue)
			{
				BannerAdScreenDismissedEvent();
				onBannerAdScreenDismissedEvent = null;
			}
			if (onBannerAdLeftApplicationEvent.HasValue)
			{
				BannerAdLeftApplicationEvent();
				onBannerAdLeftApplicationEvent = null;
			}


			if (onInterstitialAdReadyEvent.HasValue)
			{
				InterstitialAdReadyEvent();
				onInterstitialAdReadyEvent = null;
			}
			if (onInterstitialAdLoadFailedEvent != null)
			{
				InterstitialAdLoadFailedEvent(onInterstitialAdLoadFailedEvent);
				onInterstitialAdLoadFailedEvent = null;
			}
			if (onInterstitialAdShowSucceededEvent.HasValue)
			{
				InterstitialAdShowSucceededEvent();
				onInterstitialAdShowSucceededEvent = null;
			}
			if (onInterstitialAdShowFailedEvent != null)
			{
				InterstitialAdShowFailedEvent(onInterstitialAdShowFailedEvent);
				onInterstitialAdShowFailedEvent = null;
			}
			if (onInterstitialAdClickedEvent.HasValue)
			{
				InterstitialAdClickedEvent();
				onInterstitialAdClickedEvent = null;
			}
			if (onInterstitialAdOpenedEvent.HasValue)
			{
				InterstitialAdOpenedEvent();
				onInterstitialAdOpenedEvent = null;
			}
			if (onInterstitialAdClosedEvent.HasValue)
			{
				InterstitialAdClosedEvent();
				onInterstitialAdClosedEvent = null;
			}


			if (onRewardedVideoAdOpenedEvent.HasValue)
			{
				RewardedVideoAdOpenedEvent();
				onRewardedVideoAdOpenedEvent = null;
			}
			if (onRewardedVideoAdClosedEvent.HasValue)
			{
				RewardedVideoAdClosedEvent();
				onRewardedVideoAdClosedEvent = null;
			}
			if (onRewardedVideoAvailabilityChangedEvent.HasValue)
			{
				RewardedVideoAvailabilityChangedEvent(onRewardedVideoAvailabilityChangedEvent.Value);
				onRewardedVideoAvailabilityChangedEvent = null;
			}
			if (onRewardedVideoAdStartedEvent.HasValue)
			{
				RewardedVideoAdStartedEvent();
				onRewardedVideoAdStartedEvent = null;
			}
			if (onRewardedVideoAdEndedEvent.HasValue)
			{
				RewardedVideoAdEndedEvent();
				onRewardedVideoAdEndedEvent = null;
			}
			if (onRewardedVideoAdRewardedEvent != null)
			{
				RewardedVideoAdRewardedEvent(onRewardedVideoAdRewardedEvent);
				onRewardedVideoAdRewardedEvent = null;
			}
			if (onRewardedVideoAdShowFailedEvent != null)
			{
				RewardedVideoAdShowFailedEvent(onRewardedVideoAdShowFailedEvent);
				onRewardedVideoAdShowFailedEvent = null;
			}


			if (offerwallAvailable.HasValue)
			{
				offerwallAvailable = null;
			}
			if (offerwallOpened.HasValue)
			{
				offerwallOpened = null;
			}
			if (offerwallShowFailed != null)
			{
				offerwallShowFailed = null;
			}
			if (offerwallClosed.HasValue)
			{
				offerwallClosed = null;
			}
			if (offerwallAdCredited != null)
			{
				offerwallAdCredited = null;
			}
			if (offerwallCreditsFailed != null)
			{
				offerwallCreditsFailed = null;
			}
		}

		private void OnApplicationPause(bool isPaused)
		{
			IronSource.Agent.onApplicationPause(isPaused);
		}
		#region Consent
		public void SetConsent(bool consent)
		{
			IronSource.Agent.setConsent(consent);
		}
		#endregion
		#region Segments
		public void SetSegment(Segment s)
		{
			segment = new IronSourceSegment();
			if (s.Level != null)
			{
				int level = s.Level.Value;
				if (level >= 0)
					segment.level = level;
			}
			if (s.IsPaying != null)
			{
				bool isPaying = s.IsPaying.Value;
				segment.isPaying = isPaying ? 1 : 0;
			}
			if (s.Custom.Count > 0)
			{
				foreach(KeyValuePair<string,string> kv in s.Custom)
				{
					// Can only have 5 custom settings
					if (segment.customs.Count == 5)
						break;

					segment.setCustom(kv.Key, kv.Value);
				}
			}
		}
		#endregion
		#region Banner
		public bool LoadAndShowBanner(BannerPosition bannerPosition, Action<bool> onCompletionAction)
		{
			return LoadAndShowBanner(null, bannerPosition, onCompletionAction);
		}
		public bool LoadAndShowBanner(string placement, BannerPosition bannerPosition, Action<bool> onCompletionAction)
		{
			if (isDummy)
				return false;

			if (!isInitialised)
				return false;
				
			if (isLoadingBanner)
				return false;

			if (isShowingBanner)
				return false;
				
			if (placement != null)
			if (IronSource.Agent.isBannerPlacementCapped(placement))
				return false;

			LOAD_AND_SHOW_BANNER_BEGIN(placement, bannerPosition, onCompletionAction);

			var unityBannerSize = ironSourceBannerSize;
			var nativeBannerPosition = bannerPosition == BannerPosition.Top ? 
				IronSourceBannerPosition.TOP : IronSourceBannerPosition.BOTTOM;

			if(placement == null)
				IronSource.Agent.loadBanner(unityBannerSize, nativeBannerPosition);
			else
				IronSource.Agent.loadBanner(unityBannerSize, nativeBannerPosition, placement);

			return true;
		}
		public bool RemoveBanner()
		{
			if (isDummy)
				return false;

			if (!isInitialised)
				return false;

			if (!isShowingBanner)
				return false;

			REMOVE_BANNER();

			IronSource.Agent.destroyBanner();

			return true;
		}
		#endregion
		#region Interstitial
		public bool IsInterstitialAvailable(string placement = null)
		{
			if (isDummy)
				return false;

			if (!isInitialised)
				return false;

			// Not capped return OK
			if (placement == null)
				return isInterstitialReady;

			return isInterstitialReady && !IronSource.Agent.isInterstitialPlacementCapped(placement);
		}
		public bool ShowInterstitial(Action onCompletionAction)
		{
			return ShowInterstitial(null, onCompletionAction);
		}
		public bool ShowInterstitial(string placement, Action onCompletionAction)
		{
			if (isDummy)
				return false;

			if (!isInitialised)
				return false;

			if (isShowingInterstitial)
				return false;

			if(!IsInterstitialAvailable(placement))
				return false;

			SHOW_INTERSTITIAL_BEGIN(placement, onCompletionAction);

			if (placement == null)
				IronSource.Agent.showInterstitial();
			else
				IronSource.Agent.showInterstitial(placement);

			// Mark as no longer available - next ready event with trigger load
			isInterstitialReady = false;

			return true;
		}
		#endregion
		#region Rewarded Video
		public bool IsRewardedVideoAvailable(string placement = null)
		{
			if (isDummy)
				return false;

			if (!isInitialised)
				return false;

			// Not capped return OK
			if(placement == null)
				return IronSource.Agent.isRewardedVideoAvailable();

			return IronSource.Agent.isRewardedVideoAvailable() && !IronSource.Agent.isRewardedVideoPlacementCapped(placement);
		}
		public bool ShowRewardedVideo(Action<bool> onCompletionAction)
		{

			return ShowRewardedVideo(null, onCompletionAction);
		}
		public bool ShowRewardedVideo(string placement, Action<bool> onCompletionAction)
		{
			if (isDummy)
				return false;

			if (!isInitialised)
				return false;

			if (isShowingRewardedVideo)
				return false;

			if (!IsRewardedVideoAvailable(placement))
				return false;

			// Clear
			receivedRewardedEvent = false;

			SHOW_REWARDED_VIDEO_BEGIN(placement, onCompletionAction);

			// Type
			if (placement == null)
			{
				IronSource.Agent.showRewardedVideo();
			}
			else
			{
				IronSource.Agent.showRewardedVideo(placement);
			}

			return true;
		}

		public bool IsOfferwallAvailable()
		{
			if (isDummy)
				return false;

			if (!isInitialised)
				return false;

			return IronSource.Agent.isOfferwallAvailable();
		}
		public bool RequestOfferwallCredits()
		{
			if (isDummy)
				return false;

			if (!isInitialised)
				return false;

			IronSource.Agent.getOfferwallCredits();
			return true;
		}
		public bool ShowOfferwall()
		{
			return ShowOfferwall(null);
		}
		public bool ShowOfferwall(string placement)
		{
			if (isDummy)
				return false;

			if (!isInitialised)
				return false;

			if (placement == null)
				IronSource.Agent.showOfferwall();
			else
				IronSource.Agent.showOfferwall(placement);

			return true;
		}
		#endregion
		#region Placements
		public string GetPlacementRewardName(string placementName)
		{
			IronSourcePlacement placement = IronSource.Agent.getPlacementInfo(placementName);
			if (placement == null)
				return null;

			return placement.getRewardName();
		}
		public int GetPlacementRewardAmount(string placementName)
		{
			IronSourcePlacement placement = IronSource.Agent.getPlacementInfo(placementName);
			if (placement == null)
				return 0;

			return placement.getRewardAmount();
		}
		#endregion
		#region RewardedVideo Event Callbacks
		private void CheckIfRewarded()
		{
			StartCoroutine(Toolbox.Coroutines.WaitForSecondsOrConditionThenDoAction(1.0f, () => receivedRewardedEvent, () => { SHOW_REWARDED_VIDEO_END(receivedRewardedEvent); }));
		}

		// Called when the video ad 'starts playing'.
		// This callback is not supported by all networks, and we recommend using it only if supported by all networks you are using.
		void RewardedVideoAdOpenedEvent()
		{
		}

		// Called when the video ad is closed.
		// Here you can provide your code to be executed when the video ad is closed.
		void RewardedVideoAdClosedEvent()
		{
			CheckIfRewarded();
		}

		// Invoked when the RewardedVideo ad view has changed its availability.
		// @param available The new rewarded video availability. True if available and ready to be shown, false otherwise.
		void RewardedVideoAvailabilityChangedEvent(bool available)
		{
			// External classes may want to listen, our class didn't break it
			if (OnRewardedVideoAvailabilityChangedEvent != null)
				OnRewardedVideoAvailabilityChangedEvent.Invoke(available);
		}

		// Invoked when the video ad starts playing. 
		void RewardedVideoAdStartedEvent()
		{
		}

		// Invoked when the video ad finishes playing. 
		void RewardedVideoAdEndedEvent()
		{
		}

		// Invoked when the user completed the video and should be rewarded. 
		// If using server-to-server callbacks you may ignore this events and wait for the callback from the  ironSource server.
		void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
		{
			receivedRewardedEvent = true;
		}

		// Invoked when the RewardedVideo ad view failed to show.
		// @param error The reason for the error
		void RewardedVideoAdShowFailedEvent(IronSourceError error)
		{
			SHOW_REWARDED_VIDEO_END(false);
		}
		#endregion
		#region Interstitial Event Callbacks
		// Invoked when the interstitial ad failed to load. 
		// @param error - An object which represents the reason of the failure. 
		void InterstitialAdLoadFailedEvent(IronSourceError error)
		{
			LOAD_INTERSTITIAL_END(false);
		}
		// Invoked right before the Interstitial screen is about to open.
		void InterstitialAdShowSucceededEvent()
		{
		}
		// Invoked when the ad failed to show. 
		// @param error - An object which represents the reason of the failure.
		void InterstitialAdShowFailedEvent(IronSourceError error)
		{
			SHOW_INTERSTITIAL_END();
		}
		// Invoked when end user clicked on the interstitial ad
		void InterstitialAdClickedEvent()
		{
		}
		// Invoked when the interstitial ad closed and the user goes back to the application screen.
		void InterstitialAdClosedEvent()
		{
			SHOW_INTERSTITIAL_END();
		}
		// Invoked when an Interstitial Ad is ready to be shown after load function was called.
		void InterstitialAdReadyEvent()
		{
			LOAD_INTERSTITIAL_END(true);
			isInterstitialReady = true;
		}
		// Invoked when the Interstitial Ad Unit has opened, and user left the application screen.
		// This point can be thought of as when the ad is presented to the user.
		void InterstitialAdOpenedEvent()
		{
		}
		#endregion
		#region Banner Event Callbacks
		// Invoked once the banner has loaded
		void BannerAdLoadedEvent()
		{
			LOAD_AND_SHOW_BANNER_END(true);
		}
		// Invoked when the banner loading process has failed.
		// @param error - An object which represents the reason of the failure.
		void BannerAdLoadFailedEvent(IronSourceError error)
		{
			LOAD_AND_SHOW_BANNER_END(false);
		}
		// Invoked when end user clicks on the banner ad
		void BannerAdClickedEvent()
		{
		}
		// Notifies the presentation of a full screen content following user click
		void BannerAdScreenPresentedEvent()
		{
		}
		// Notifies the presented screen has been dismissed
		void BannerAdScreenDismissedEvent()
		{
		}
		// Invoked when the user leaves the app
		void BannerAdLeftApplicationEvent()
		{
		}
		#endregion
		#region Load and Show Banner
		IronSourceBannerSize ironSourceBannerSize = IronSourceBannerSize.SMART;

		protected void LOAD_AND_SHOW_BANNER_BEGIN(string placement, BannerPosition position, Action<bool> action)
		{
			loadAndShowBannerAction = action;

			isLoadingBanner = true;
		}
		protected void LOAD_AND_SHOW_BANNER_END(bool success)
		{
			isLoadingBanner = false;
			isShowingBanner = success;

			if (loadAndShowBannerAction != null)
				loadAndShowBannerAction(success);

			loadAndShowBannerAction = null;
		}
		protected void REMOVE_BANNER()
		{
			isShowingBanner = false;
		}
		#endregion
		#region Load and Show Interstitial
		protected void LOAD_INTERSTITIAL_BEGIN(Action<bool> action)
		{
			loadInterstitialAction = action;
			isLoadingInterstitial = true;
		}
		protected void LOAD_INTERSTITIAL_END(bool success)
		{
			isLoadingInterstitial = false;
			if (loadInterstitialAction != null)
				loadInterstitialAction(success);
			loadInterstitialAction = null;
		}
		protected void SHOW_INTERSTITIAL_BEGIN(string placement, Action action)
		{
			showInterstitialAction = action;
			isShowingInterstitial = true;
		}
		protected void SHOW_INTERSTITIAL_END()
		{
			isShowingInterstitial = false;

			if (showInterstitialAction != null)
				showInterstitialAction();
			showInterstitialAction = null;
		}
		#endregion
		#region Load And Show Rewarded Video
		protected void SHOW_REWARDED_VIDEO_BEGIN(string placement, Action<bool> action)
		{
			showRewardedVideoAction = action;
			isShowingRewardedVideo = true;
		}
		protected void SHOW_REWARDED_VIDEO_END(bool success)
		{
			isShowingRewardedVideo = false;

			if (showRewardedVideoAction != null)
				showRewardedVideoAction.Invoke(success);

			showRewardedVideoAction = null;
		}
		#endregion
		#region Loading
		#region Banners
		public bool isLoadingBanner { get; private set; }
		public bool isShowingBanner { get; private set; }
		// Void return, true success, false failed
		Action<bool> loadAndShowBannerAction;
		#endregion

		#region Interstitial
		/// <summary>
		/// Flag updated by event handler.
		/// </summary>
		private bool isInterstitialReady = false;

		/// <summary>
		/// We're trying to load an interstitial.
		/// </summary>
		private bool isLoadingInterstitial { get; set; }
		/// <summary>
		/// There is an interstitial on-screen.
		/// </summary>
		public bool isShowingInterstitial { get; private set; }

		// Void return, true success, false failed
		Action<bool> loadInterstitialAction = null;
		// Void return
		Action		 showInterstitialAction;
		#endregion

		#region Rewarded Video
		/// <summary>
		/// There is a rewarded video on-screen.
		/// </summary>
		public bool isShowingRewardedVideo { get; private set; }
		/// <summary>
		/// Set true in the event handler on completion.
		/// </summary>
		private bool receivedRewardedEvent;
		// Void return, true completed, false early exit
		Action<bool> showRewardedVideoAction;
		#endregion

		public bool isDummy => settings == null;
		#endregion

		public Settings settings { get; private set; }

		private bool LoadInterstitial(Action<bool> onCompletionAction)
		{
			if (isDummy)
				return false;

			if (isLoadingInterstitial)
				return false;

			// Already loaded and ready to go
			if(IsInterstitialAvailable())
				return false;

			LOAD_INTERSTITIAL_BEGIN(onCompletionAction);

			IronSource.Agent.loadInterstitial();

			return true;
		}

		#region Caching auto requests
		IEnumerator InterstitialCR()
		{
			float successWait = 1.0f;
			float failWait = 30.0f;

			while (true)
			{
				// Most fails happen when not connected, wait
				while (Application.internetReachability == NetworkReachability.NotReachable)
					yield return null;

				// Wait for any load already in progress
				while (isLoadingInterstitial)
					yield return null;

				float wait = successWait;
				// We don't have a cached interstitial
				if (!isShowingInterstitial && !IsInterstitialAvailable())
				{
					LoadInterstitial((success) =>
					{
						// If this request fails retry later
						if (!success)
							wait = failWait;
					});

					// Wait until we have it ( maybe after a few retries )
					while (isLoadingInterstitial)
						yield return null;
				}
				yield return new WaitForSecondsRealtime(wait);
			}
		}

		#endregion
	}
}
