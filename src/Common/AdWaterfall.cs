/*
 * Picks which ad network shows a banner, interstitial or rewarded video by walking
 * priority-ordered waterfalls. Polling coroutines keep each network's ads preloaded. Start waits
 * for a caller to supply an init function through SetInitFunc and lets it fill a Settings object.
 * It then drops networks whose manager is absent, feeds the rest into three waterfalls, and starts
 * the loader and banner coroutines. Callers ask CanShowInterstitial or CanShowRewardedVideo, then
 * call the matching Show method, which takes the first ready source and rotates it behind its
 * equal-priority peers. Loaders and availability callbacks raise the static loaded events, while
 * the banner coroutine cycles sources in an endless loop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Toolbox;

namespace Common
{
	public class AdWaterfall : MonoBehaviour
	{
		/// <summary>
		/// None is what the waterfalls return when no network is ready and what an empty priority
		/// list yields.
		/// </summary>
		public enum Source 
		{ 
			None,
            AdColony, 
			AdMob, 
			Amazon, 
			AppLovin, 
			AppLovinMAX, 
			Chartboost, 
			Facebook, 
			InMobi, 
			IronSource, 
			Tapjoy, 
			Unity, 
			Vungle 
		}

		/// <summary>
		/// Ids passed as the id argument of the show and can-show methods; MainMenu is their
		/// default.
		/// </summary>
		public static class PlacementTag
		{
			public const int MainMenu = 0;
		}

		/// <summary>
		/// Set in Awake, so a later instance's Awake replaces it.
		/// </summary>
		public static AdWaterfall Instance { get; private set; }

		/// <summary>
		/// Raised with the network whose interstitial just loaded, from the Amazon, Chartboost and
		/// Tapjoy loader coroutines.
		/// </summary>
		public static event Action<Source> OnInterstitialLoadedEvent;
		public static event Action<Source> OnRewardedVideoLoadedEvent;
		public static event Action<Source> OnInterstitialExpiredEvent;
		public static event Action<Source> OnRewardedVideoExpiredEvent;
		/// <summary>
		/// Raised after a rewarded video ends, with the placement id, the network and whether it
		/// was completed; it fires before the caller's own callback.
		/// </summary>
		public static event Action<int /* id */, Source, bool /* completed */> OnDidShowRewardedVideoEvent;

		/// <summary>
		/// Holds the start result of the current show until its completion callback clears it;
		/// CanShowInterstitial refuses while it is set.
		/// </summary>
		public bool IsShowingInterstitial { get; private set; } = false;
		public bool IsShowingRewardedVideo { get; private set; } = false;
		/// <summary>
		/// True only while Amazon_ShowBannerCR or IronSource_ShowBannerCR keeps a banner on screen.
		/// </summary>
		public bool IsShowingBanner { get; private set; } = false;

		/// <summary>
		/// While true, the banner coroutines wait before loading, and the suppression check is
		/// passed to the wait around a visible banner.
		/// </summary>
		public bool SupressBanners { get; set; } = false;
		/// <summary>
		/// Banners are held back when the public flag is set or the optional supressFunc returns
		/// true; settings is null until Start builds it, so before then only the flag counts.
		/// </summary>
		private bool supressBanners
        {
            get
            {
				if (SupressBanners)
				{
					return true;
				}
				if (settings != null && settings.banner.supressFunc != null && settings.banner.supressFunc())
				{
					return true;
				}
				return false;
			}
        }

		/// <summary>
		/// Set at the end of Start, so both can-show checks return false until every waterfall is
		/// built.
		/// </summary>
		public bool IsInitialised { get; private set; } = false;

		/// <summary>
		/// One waterfall per ad type; the banner one is walked in full by ShowBannerCR rather than
		/// asked for a single best source.
		/// </summary>
		private readonly BannerWaterfall bannerWaterfall = new BannerWaterfall();
		private readonly Waterfall interstitialWaterfall = new Waterfall();
		private readonly Waterfall rewardedVideoWaterfall = new Waterfall();

		/// <summary>
		/// Created in Start and handed to initFunc; null until then.
		/// </summary>
		private Settings settings = null;
		/// <summary>
		/// Supplied through SetInitFunc; Start polls each frame until it is set and then until it
		/// returns true.
		/// </summary>
		private Func<Settings, bool> initFunc = null;

		/// <summary>
		/// Serialized so Unity shows and stores it in the inspector.
		/// </summary>
		[SerializeField]
		EditorSettings editorSettings = new EditorSettings();

        #region PriorityList
        /// <summary>
        /// Holds the sources sharing one priority value and rotates through them; currentIndex
        /// marks which source comes first on the next pass.
        /// </summary>
        private class PriorityList
		{
			private readonly List<Source> sourceList = new List<Source>();
			private int priority;
			private int currentIndex = 0;

			public PriorityList(int priority)
			{
				this.priority = priority;
			}

			public void AddSource(Source source)
			{
				sourceList.Add(source);
			}

			public int GetPriority()
			{
				return priority;
			}

			public int GetSourceCount()
			{
				return sourceList.Count;
			}

			public Source GetSource(int index)
			{
				return sourceList[index];
			}

			/// <summary>
			/// Returns the source at currentIndex and advances it, wrapping to zero. Calling it
			/// Count times returns each source once and leaves currentIndex where it began, which
			/// GetOrderedSources relies on. Example: with [A, B, C] at index 1, three calls give B,
			/// C, A and the index is 1 again.
			/// </summary>
			public Source GetNextSource()
			{
				if (sourceList.Count == 0)
				{
					return Source.None;
				}

				Source source = sourceList[currentIndex];

				currentIndex++;
				if (currentIndex == sourceList.Count)
				{
					currentIndex = 0;
				}

				return source;
			}

			public bool HasSource(Source source)
			{
				return sourceList.Contains(source);
			}
		}
        #endregion // PriorityList

        #region SourcePriority
        /// <summary>
        /// Raw pair collected by AddSource before Init groups it.
        /// </summary>
        private class SourcePriority
        {
			public Source source;
			public int priority = 1;
        }
        #endregion // SourcePriority

        #region WaterfallBase
        /// <summary>
        /// Sources are registered with AddSource, grouped once by Init, then read with
        /// GetOrderedSources and rotated with UsedSource.
        /// </summary>
        private abstract class WaterfallBase
        {
			protected readonly List<PriorityList> priorityLists = new List<PriorityList>();

			private readonly List<SourcePriority> sources = new List<SourcePriority>();

			public void AddSource(Source source, int priority)
			{
				sources.Add(new SourcePriority() { source = source, priority = priority });
			}

			/// <summary>
			/// Builds priorityLists, dropping sources with priority 0 or below. Because sources are
			/// visited highest first, lists are created in descending priority, and the stable sort
			/// keeps registration order within a tier. Example: Amazon 2, IronSource 1, Chartboost
			/// 2 gives [2: Amazon, Chartboost] then [1: IronSource].
			/// </summary>
			public void Init()
			{
				if (sources.Count > 0)
				{
					List<SourcePriority> orderedSources = sources.OrderByDescending(s => s.priority).Where(s => s.priority > 0).ToList();
					for (int i = 0; i < orderedSources.Count; ++i)
					{
						SourcePriority sp = orderedSources[i];
						PriorityList pl = null;
						for (int j = 0; j < priorityLists.Count; ++j)
						{
							if (priorityLists[j].GetPriority() == sp.priority)
							{
								pl = priorityLists[j];
							}
						}

						if (pl == null)
						{
							pl = new PriorityList(sp.priority);
							priorityLists.Add(pl);
						}

						pl.AddSource(sp.source);
					}
				}
			}

			/// <summary>
			/// Clears and fills the caller's list, highest tier first, each tier starting at its
			/// rotation point, and returns the count. Each tier is read exactly count times, so its
			/// rotation is unchanged afterwards and the call can be repeated freely.
			/// </summary>
			public int GetOrderedSources(List<Source> list)
			{
				list.Clear();
				for (int i = 0; i < priorityLists.Count; ++i)
				{
					PriorityList priorityList = priorityLists[i];
					int count = priorityList.GetSourceCount();
					for (int j = 0; j < count; ++j)
					{
						Source source = priorityList.GetNextSource();
						list.Add(source);
					}
				}

				return list.Count;
			}

			/// <summary>
			/// Advances each tier that contains source until just past it, making it last in that
			/// tier next time. Example: tier [A, B, C] starting at A; UsedSource(B) consumes A and
			/// B, so the next order is C, A, B.
			/// </summary>
			public void UsedSource(Source source)
			{
				for (int i = 0; i < priorityLists.Count; ++i)
				{
					PriorityList priorityList = priorityLists[i];
					if (priorityList.HasSource(source))
					{
						int count = priorityList.GetSourceCount();
						for (int j = 0; j < count; ++j)
						{
							Source nextSource = priorityList.GetNextSource();
							if (source == nextSource)
							{
								break;
							}
						}
					}
				}
			}
		}
        #endregion // WaterfallBase

        #region BannerWaterfall
        /// <summary>
        /// Adds nothing; ShowBannerCR calls UsedSource itself on the source that showed.
        /// </summary>
        private class BannerWaterfall : WaterfallBase
		{
			public BannerWaterfall()
			{
			}
		}
		#endregion // BannerWaterfall

		#region Waterfall
		private class Waterfall : WaterfallBase
		{
			/// <summary>
			/// Buffer reused by GetOrderedSources so each query avoids allocating a list.
			/// </summary>
			private List<Source> orderedSources = new List<Source>();

			/// <summary>
			/// Returns the first source in waterfall order that canShowFunc reports ready, or None.
			/// With used set, the pick is rotated behind its peers so equal-priority networks take
			/// turns; the can-show checks pass false so asking never changes the order.
			/// </summary>
			public Source GetBestSourceAvailable(int id, Func<int, Source, bool> canShowFunc, bool used = false)
			{
				List<Source> sources = orderedSources;
				GetOrderedSources(sources);

				for (int i = 0; i < sources.Count; ++i)
				{
					Source source = sources[i];
					if (canShowFunc(id, source))
					{
						if (used)
						{
							UsedSource(source);
						}
						return source;
					}
				}

				return Source.None;
			}
		}
        #endregion // Waterfall

        #region Settings
        /// <summary>
        /// Filled by the function given to SetInitFunc; each ad type holds one settings object per
        /// network it supports.
        /// </summary>
        public class Settings
		{
			public Banner banner = new Banner();
			public Interstitial interstitial = new Interstitial();
			public RewardedVideo rewardedVideo = new RewardedVideo();

			#region Sources
			public enum BannerPosition { Top, Bottom }
			public class Banner
			{
				public BannerPosition position;
				/// <summary>
				/// Seconds a banner stays up before the next one is tried.
				/// </summary>
				public float duration = 30;
				/// <summary>
				/// Seconds to wait after a banner was shown before the next pass; zero skips the
				/// wait.
				/// </summary>
				public float interval;
				/// <summary>
				/// Optional check read through supressBanners; true holds banners back.
				/// </summary>
				public Func<bool> supressFunc;

				public AppLovin appLovin = new AppLovin();
				public AppLovinMAX appLovinMAX = new AppLovinMAX();
				public AdMob adMob = new AdMob();
				public Amazon amazon = new Amazon();
				public Facebook facebook = new Facebook();
				public IronSource ironSource = new IronSource();
			}

			public class Interstitial
			{
				public AppLovin appLovin = new AppLovin();
				public AppLovinMAX appLovinMAX = new AppLovinMAX();
				public AdMob adMob = new AdMob();
				public Amazon amazon = new Amazon();
				public Chartboost chartboost = new Chartboost();
				public Facebook facebook = new Facebook();
				public InMobi inMobi = new InMobi();
				public IronSource ironSource = new IronSource();
				public Tapjoy tapjoy = new Tapjoy();
			}

			public class RewardedVideo
			{
				public AdColony adColony = new AdColony();
				public AppLovin appLovin = new AppLovin();
				public AppLovinMAX appLovinMAX = new AppLovinMAX();
				public AdMob adMob = new AdMob();
				public Chartboost chartboost = new Chartboost();
				public Facebook facebook = new Facebook();
				public InMobi inMobi = new InMobi();
				public IronSource ironSource = new IronSource();
				public Tapjoy tapjoy = new Tapjoy();
				public Unity unity = new Unity();
				public Vungle vungle = new Vungle();
			}
			#endregion // Sources

			#region SourceSettings
			/// <summary>
			/// Priority defaults to zero, which keeps the network out of its waterfall and its
			/// loader unstarted; higher values are tried first, equal values take turns.
			/// </summary>
			public abstract class SourceBase
			{
				public int Priority { get; private set; }

				public void SetPriority(int priority)
				{
					Priority = priority;
				}
			}

			public class AdColony : SourceBase
			{
				public string Zone { get; private set; }

				/// <summary>
				/// Keeps the first non-null zone; later calls are ignored, and a null argument
				/// leaves the slot open.
				/// </summary>
				public void AddZone(string zone)
				{
					if (Zone == null)
					{
						Zone = zone;
					}
				}
			}

			public class AppLovin : SourceBase
			{
				
			}

			public class AppLovinMAX : SourceBase
			{

			}

			public class AdMob : SourceBase
			{

			}

			public class Amazon : SourceBase
			{

			}

			public class Chartboost : SourceBase
			{
				public string Location { get; private set; }

				/// <summary>
				/// Same first-value-wins rule; the Chartboost checks treat a null location as not
				/// ready.
				/// </summary>
				public void AddLocation(string location)
				{
					if (Location == null)
					{
						Location = location;
					}
				}
			}

			public class Facebook : SourceBase
			{
				public string Placement { get; private set; }

				/// <summary>
				/// Keeps the first non-null placement; later calls do nothing.
				/// </summary>
				public void AddPlacement(string placement)
				{
					if (Placement == null)
					{
						Placement = placement;
					}
				}
			}

			public class InMobi : SourceBase
			{
				public string Placement { get; private set; }

				public void AddPlacement(string placement)
				{
					if (Placement == null)
					{
						Placement = placement;
					}
				}
			}

			public class IronSource : SourceBase
			{
			}

			public class Tapjoy : SourceBase
			{
				public string Placement { get; private set; }

				/// <summary>
				/// Keeps the first non-null placement; Tapjoy_LoadPlacementCR compares this string
				/// to decide which loaded event to raise.
				/// </summary>
				public void AddPlacement(string placement)
				{
					if (Placement == null)
					{
						Placement = placement;
					}
				}
			}

			public class Unity : SourceBase
			{
				public string Placement { get; private set; }

				public void AddPlacement(string placement)
				{
					if (Placement == null)
					{
						Placement = placement;
					}
				}
			}

			public class Vungle : SourceBase
			{

			}
			#endregion // SourceSettings
		}
        #endregion // Settings

        #region EditorSettings
        /// <summary>
        /// Stored by Unity through the editorSettings field; each ad type gets a delay and a
        /// disabled flag.
        /// </summary>
        [Serializable]
		private class EditorSettings
		{
			[Serializable]
			public class Common
            {
				public float delay;
				public bool disabled;
			}		

			public Common banners = new Common();
			public Common interstitials = new Common();
			public Common rewardedVideos = new Common();
		}
		#endregion // EditorSettings

		/// <summary>
		/// Publishes this component as Instance before Start runs.
		/// </summary>
		private void Awake()
		{
			Instance = this;
		}

		/// <summary>
		/// The first yield skips a frame. It then waits for SetInitFunc and calls initFunc with the
		/// same Settings object every frame until it returns true, so the function may fill
		/// settings over several attempts.
		/// </summary>
		private IEnumerator Start()
		{
			yield return null;

			while (initFunc == null)
            {
				yield return null;
            }

			settings = new Settings();
			while (!initFunc(settings))
			{
				yield return null;
			}

			Settings.Banner bannerSettings = settings.banner;
			Settings.Interstitial interstitialSettings = settings.interstitial;
			Settings.RewardedVideo rewardedVideoSettings = settings.rewardedVideo;

			// A network whose manager instance is absent has its priorities forced to zero, so it
			// gets no waterfall entry and no loader below. The pattern repeats for Chartboost,
			// IronSource, Tapjoy and Vungle.
			if (AMAManager.instance == null)
            {
				if (bannerSettings.amazon.Priority > 0)
                {
					bannerSettings.amazon.SetPriority(0);
                }
				if (interstitialSettings.amazon.Priority > 0)
				{
					interstitialSettings.amazon.SetPriority(0);
				}
			}
			
			// Only sources still above zero are registered.
			if (bannerSettings.amazon.Priority > 0)
            {
				bannerWaterfall.AddSource(Source.Amazon, bannerSettings.amazon.Priority);
			}
			if (interstitialSettings.amazon.Priority > 0)
			{
				interstitialWaterfall.AddSource(Source.Amazon, interstitialSettings.amazon.Priority);
			}

			if (CBManager.instance == null)
			{
				if (interstitialSettings.chartboost.Priority > 0)
				{
					interstitialSettings.chartboost.SetPriority(0);
				}
				if (rewardedVideoSettings.chartboost.Priority > 0)
				{
					rewardedVideoSettings.chartboost.SetPriority(0);
				}
			}

			if (interstitialSettings.chartboost.Priority > 0)
			{
				interstitialWaterfall.AddSource(Source.Chartboost, interstitialSettings.chartboost.Priority);
			}
			if (rewardedVideoSettings.chartboost.Priority > 0)
			{
				rewardedVideoWaterfall.AddSource(Source.Chartboost, rewardedVideoSettings.chartboost.Priority);
			}

			if (IS.Instance == null)
			{
				if (bannerSettings.ironSource.Priority > 0)
				{
					bannerSettings.ironSource.SetPriority(0);
				}
				if (interstitialSettings.ironSource.Priority > 0)
				{
					interstitialSettings.ironSource.SetPriority(0);
				}
				if (rewardedVideoSettings.ironSource.Priority > 0)
				{
					rewardedVideoSettings.ironSource.SetPriority(0);
				}
			}

			if (bannerSettings.ironSource.Priority > 0)
            {
				bannerWaterfall.AddSource(Source.IronSource, bannerSettings.ironSource.Priority);
			}
			if (interstitialSettings.ironSource.Priority > 0)
			{
				interstitialWaterfall.AddSource(Source.IronSource, interstitialSettings.ironSource.Priority);
			}
			if (rewardedVideoSettings.ironSource.Priority > 0)
			{
				rewardedVideoWaterfall.AddSource(Source.IronSource, rewardedVideoSettings.ironSource.Priority);
			}

			if (TJManager.instance == null)
			{
				if (interstitialSettings.tapjoy.Priority > 0)
				{
					interstitialSettings.tapjoy.SetPriority(0);
				}
				if (rewardedVideoSettings.tapjoy.Priority > 0)
				{
					rewardedVideoSettings.tapjoy.SetPriority(0);
				}
			}

			if (interstitialSettings.tapjoy.Priority > 0)
			{
				interstitialWaterfall.AddSource(Source.Tapjoy, interstitialSettings.tapjoy.Priority);
			}
			if (rewardedVideoSettings.tapjoy.Priority > 0)
			{
				rewardedVideoWaterfall.AddSource(Source.Tapjoy, rewardedVideoSettings.tapjoy.Priority);
			}

			if (VungleManager.instance == null)
			{
				if (rewardedVideoSettings.vungle.Priority > 0)
				{
					rewardedVideoSettings.vungle.SetPriority(0);
				}
			}

			if (rewardedVideoSettings.vungle.Priority > 0)
			{
				rewardedVideoWaterfall.AddSource(Source.Vungle, rewardedVideoSettings.vungle.Priority);
			}

			// Grouping runs once, after every AddSource call.
			bannerWaterfall.Init();
			interstitialWaterfall.Init();
			rewardedVideoWaterfall.Init();

			yield return null;

			// Always started; with no banner sources each pass just waits five seconds.
			StartCoroutine(ShowBannerCR());
			if (interstitialSettings.amazon.Priority > 0)
			{
				StartCoroutine(Amazon_LoadInterstitialCR());
			}			
			if (interstitialSettings.chartboost.Priority > 0)
			{
				StartCoroutine(Chartboost_LoadInterstitialCR());
			}
			if (rewardedVideoSettings.chartboost.Priority > 0)
			{
				StartCoroutine(Chartboost_LoadRewardedVideoCR());
			}
			// IronSource has no polling loader here; each true availability report is forwarded as
			// a rewarded-video loaded event.
			if (rewardedVideoSettings.ironSource.Priority > 0)
            {
				IS.OnRewardedVideoAvailabilityChangedEvent += delegate (bool available)
				{
					if (available)
					{
						if (OnRewardedVideoLoadedEvent != null)
						{
							OnRewardedVideoLoadedEvent(Source.IronSource);
						}
					}
				};
			}
			// One Tapjoy coroutine serves both ad types, since it requests placements one at a
			// time.
			if (interstitialSettings.tapjoy.Priority > 0 || rewardedVideoSettings.tapjoy.Priority > 0)
			{
				StartCoroutine(Tapjoy_LoadPlacementCR());
			}
			if (rewardedVideoSettings.vungle.Priority > 0)
			{
				StartCoroutine(Vungle_CheckRewardedVideoCR());
			}			

			// Set last so nothing is shown from waterfalls still being built.
			IsInitialised = true;
		}

		/// <summary>
		/// Start cannot finish until this is called; the function returns true once Settings is
		/// filled, false to be called again next frame.
		/// </summary>
		public void SetInitFunc(Func<Settings, bool> func)
        {
			initFunc = func;
        }

		#region Interstitial
        /// <summary>
        /// Refuses when offline, before Start finishes or while an interstitial is up; otherwise
        /// asks the waterfall without rotating it.
        /// </summary>
        public bool CanShowInterstitial(int id = PlacementTag.MainMenu)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable) return false;
			if (IsInitialised == false) return false;
			if (IsShowingInterstitial == true) return false;

			Source source = interstitialWaterfall.GetBestSourceAvailable(id, CanShowInterstitialFromSource);
			return source != Source.None;
		}

		/// <summary>
		/// Repeats the checks, then takes the first ready source and rotates it.
		/// IsShowingInterstitial takes the start result and is cleared by the completion callback,
		/// which then forwards the result to action. Returns false if nothing started.
		/// </summary>
		public bool ShowInterstitial(int id, Action<bool> action = null)
		{
			if (CanShowInterstitial(id) == false) return false; // can't show

			Source source = interstitialWaterfall.GetBestSourceAvailable(id, CanShowInterstitialFromSource, true);
			IsShowingInterstitial = ShowInterstitialFromSource(id, source, result =>
			{
				IsShowingInterstitial = false;

				if (action != null)
				{
					action(result);
				}
			});

			return IsShowingInterstitial;
		}
		#endregion // Interstitial

		#region Rewarded Video
		/// <summary>
		/// Same checks as CanShowInterstitial against the rewarded-video waterfall and flag.
		/// </summary>
		public bool CanShowRewardedVideo(int id = PlacementTag.MainMenu)
		{
			if (Application.internetReachability == NetworkReachability.NotReachable) return false;
			if (IsInitialised == false) return false;
			if (IsShowingRewardedVideo == true) return false;

			Source source = rewardedVideoWaterfall.GetBestSourceAvailable(id, CanShowRewardedVideoFromSource);
			return source != Source.None;
		}

		/// <summary>
		/// Same flow as ShowInterstitial; the callback reports whether the video was completed.
		/// </summary>
		public bool ShowRewardedVideo(int id, Action<bool> action = null)
        {
			if (CanShowRewardedVideo(id) == false) return false; // can't show

			Source source = rewardedVideoWaterfall.GetBestSourceAvailable(id, CanShowRewardedVideoFromSource, true);
			IsShowingRewardedVideo = ShowRewardedVideoFromSource(id, source, result =>
			{
				IsShowingRewardedVideo = false;

				if (action != null)
				{
					action(result);
				}
			});

			return IsShowingRewardedVideo;
        }
		#endregion // Rewarded Video

		#region Interstitial
		/// <summary>
		/// A source counts as ready only if its manager exists, its location or placement is set
		/// where one is needed, and the network reports an ad loaded. Sources not listed return
		/// false.
		/// </summary>
		private bool CanShowInterstitialFromSource(int id, Source source)
        {
			if (source == Source.Amazon)
			{
				if (AMAManager.system != null)
				{
					if (AMAManager.system.IsInterstitialLoaded() == true)
					{
						return true;
					}
				}
			}

			if (source == Source.Chartboost)
			{
				string location = settings.interstitial.chartboost.Location;
				if (location != null)
				{
					if (CBManager.system != null)
					{
						if (CBManager.system.IsInterstitialCached(location) == true)
						{
							return true;
						}
					}
				}
			}

			if (source == Source.IronSource)
			{
				if (IS.Instance != null)
				{
					if (IS.Instance.IsInterstitialAvailable() == true)
					{
						return true;
					}
				}
			}			

			if (source == Source.Tapjoy)
			{
				string placement = settings.interstitial.tapjoy.Placement;
				if (placement != null)
				{
					if (TJManager.system != null)
					{
						if (TJManager.system.IsPlacementAvailable(placement) == true)
						{
							return true;
						}
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Rechecks readiness, then starts the ad on the matching network; analytics is recorded
		/// only when the start call succeeds.
		/// </summary>
		private bool ShowInterstitialFromSource(int id, Source source, Action<bool> action)
        {
			if (CanShowInterstitialFromSource(id, source) == false)
            {
				return false;
            }

			if (source == Source.Amazon)
            {
				if (ShowAmazonInterstitial(id, action) == true)
                {
					OnDidShowInterstitialFromSource(id, source);
					return true;
                }
			}
			
			if (source == Source.Chartboost)
			{
				if (ShowChartboostInterstitial(id, action) == true)
				{
					OnDidShowInterstitialFromSource(id, source);
					return true;
				}
			}
			
			if (source == Source.IronSource)
			{
				if (ShowIronSourceInterstitial(id, action) == true)
				{
					OnDidShowInterstitialFromSource(id, source);
					return true;
				}
			}
			
			if (source == Source.Tapjoy)
			{
				if (ShowTapjoyInterstitial(id, action) == true)
				{
					OnDidShowInterstitialFromSource(id, source);
					return true;
				}
			}

			return false;
        }

		/// <summary>
		/// Records the ad-view event for every interstitial network except Amazon.
		/// </summary>
		private void OnDidShowInterstitialFromSource(int id, Source source)
        {
			if (source != Source.Amazon)
			{
				AF.Instance.TrackRichEvent("IS_Ad_View");
			}
        }

		/// <summary>
		/// The completion delegate takes no arguments, so action always receives true.
		/// </summary>
		private bool ShowAmazonInterstitial(int id, Action<bool> action)
		{
			return AMAManager.system.ShowInterstitial(delegate ()
			{
				if (action != null)
				{
					action(true);
				}
			});
		}

		private bool ShowChartboostInterstitial(int id, Action<bool> action)
		{
			string location = settings.interstitial.chartboost.Location;
			return CBManager.system.ShowInterstitial(location, delegate ()
			{
				if (action != null)
				{
					action(true);
				}
			});
		}

		private bool ShowIronSourceInterstitial(int id, Action<bool> action)
		{
			return IS.Instance.ShowInterstitial(delegate ()
			{
				if (action != null)
				{
					action(true);
				}
			});
		}

		/// <summary>
		/// The placement string passed to the callback is ignored; completion is reported as true.
		/// </summary>
		private bool ShowTapjoyInterstitial(int id, Action<bool> action)
		{
			string placement = settings.interstitial.tapjoy.Placement;
			return TJManager.system.ShowPlacement(placement, delegate (string p)
			{
				action(true);
			});
		}

		/// <summary>
		/// Endless loader: when no interstitial is loaded it starts a load and waits while the
		/// manager reports loading. wait is captured by the callback, so a failure reported by then
		/// stretches the pause from 1 to 60 seconds; success raises OnInterstitialLoadedEvent.
		/// </summary>
		private IEnumerator Amazon_LoadInterstitialCR()
		{
			while (true)
			{
				float wait = 1;
				if (AMAManager.system.IsInterstitialLoaded() == false)
				{
					AMAManager.system.LoadInterstitial(delegate (bool success)
					{
						if (success == false)
						{
							wait = 60;
						}
						else
						{
							if (OnInterstitialLoadedEvent != null)
							{
								OnInterstitialLoadedEvent(Source.Amazon);
							}
						}
					});

					while (AMAManager.system.isLoadingInterstitial == true)
					{
						yield return null;
					}
				}

				yield return new WaitForSeconds(wait);
			}
		}

		/// <summary>
		/// Endless cacher for the configured location: cache when nothing is cached, wait for
		/// caching to end, then pause 1 second after success or 60 after failure. wait is reset per
		/// location, so a failure only delays the next attempt.
		/// </summary>
		private IEnumerator Chartboost_LoadInterstitialCR()
		{
			float successWait = 1;
			float failWait = 60;

			List<string> locations = new List<string>();
			locations.Add(settings.interstitial.chartboost.Location);

			while (true)
			{
				for (int i = 0; i < locations.Count; ++i)
				{
					float wait = successWait;

					string location = locations[i];
					if (CBManager.system.IsInterstitialCached(location) == false)
					{
						CBManager.system.CacheInterstitial(location, delegate (bool success, string loc)
						{
							wait = success ? successWait : failWait;

							if (success == true)
							{
								if (OnInterstitialLoadedEvent != null)
								{
									OnInterstitialLoadedEvent(Source.Chartboost);
								}
							}
						});

						while (CBManager.system.isCachingInterstitial == true)
						{
							yield return null;
						}
					}

					yield return new WaitForSeconds(wait);
				}

				yield return null;
			}
		}
		#endregion // Interstitial

		#region Rewarded Video
		/// <summary>
		/// Rewarded-video version of CanShowInterstitialFromSource for Chartboost, IronSource,
		/// Tapjoy and Vungle.
		/// </summary>
		private bool CanShowRewardedVideoFromSource(int id, Source source)
		{
			if (source == Source.Chartboost)
			{
				string location = settings.rewardedVideo.chartboost.Location;
				if (location != null)
				{
					if (CBManager.system != null)
					{
						if (CBManager.system.IsRewardedVideoCached(location) == true)
						{
							return true;
						}
					}
				}
			}

			if (source == Source.IronSource)
			{
				if (IS.Instance != null)
				{
					if (IS.Instance.IsRewardedVideoAvailable() == true)
					{
						return true;
					}
				}
			}

			if (source == Source.Tapjoy)
			{
				string placement = settings.rewardedVideo.tapjoy.Placement;
				if (placement != null)
				{
					if (TJManager.system != null)
					{
						if (TJManager.system.IsPlacementAvailable(placement) == true)
						{
							return true;
						}
					}
				}
			}
			
			if (source == Source.Vungle)
			{
				if (VungleManager.system != null)
				{
					if (VungleManager.system.IsAdAvailable() == true)
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Wraps the caller's callback so OnDidShowRewardedVideo runs first with the completion
		/// flag. Returns false if the source is not ready or its start call fails.
		/// </summary>
		private bool ShowRewardedVideoFromSource(int id, Source source, Action<bool> action)
        {
			if (CanShowRewardedVideoFromSource(id, source) == false)
            {
				return false;
            }

			if (source == Source.Chartboost)
			{
				if (ShowChartboostRewardedVideo(id, completed =>
				{
					OnDidShowRewardedVideo(id, source, completed);

					action(completed);
				}))
				{
					return true;
				}
			}
			
			if (source == Source.IronSource)
			{
				if (ShowIronSourceRewardedVideo(id, completed =>
				{
					OnDidShowRewardedVideo(id, source, completed);

					action(completed);
				}))
				{
					return true;
				}
			}
			
			if (source == Source.Tapjoy)
			{
				if (ShowTapjoyRewardedVideo(id, completed =>
				{
					OnDidShowRewardedVideo(id, source, completed);

					action(completed);
				}))
				{
					return true;
				}
			}
			
			if (source == Source.Vungle)
			{
				if (ShowVungleRewardedVideo(id, completed =>
				{
					OnDidShowRewardedVideo(id, source, completed);

					action(completed);
				}))
				{
					return true;
				}
			}

			return false;
        }

		/// <summary>
		/// Raises the event and records the ad-view for every rewarded video, completed or not.
		/// </summary>
		private void OnDidShowRewardedVideo(int id, Source source, bool completed)
        {
			if (OnDidShowRewardedVideoEvent != null)
			{
				OnDidShowRewardedVideoEvent(id, source, completed);
			}

			AF.Instance.TrackRichEvent("IS_Ad_View");
		}

		/// <summary>
		/// Any reward above zero counts as completed.
		/// </summary>
		private bool ShowChartboostRewardedVideo(int id, Action<bool> action)
		{
			string location = settings.rewardedVideo.chartboost.Location;
			return CBManager.system.ShowRewardedVideo(location, delegate (int reward)
			{
				action(reward > 0);
			});
		}

		/// <summary>
		/// The completion callback is handed straight to the network.
		/// </summary>
		private bool ShowIronSourceRewardedVideo(int id, Action<bool> action)
		{
			return IS.Instance.ShowRewardedVideo(action);
		}

		private bool ShowTapjoyRewardedVideo(int id, Action<bool> action)
        {
			string placement = settings.rewardedVideo.tapjoy.Placement;
			return TJManager.system.ShowPlacement(placement, delegate (string p)
			{
				action(true);
			});
		}

		/// <summary>
		/// Hooks the global ad-played event for one show. onDone is declared first so the handler
		/// can unsubscribe itself after reporting; only a 100 percent play counts as completed. If
		/// ShowAd fails, the handler is removed at once so it cannot fire for a later ad.
		/// </summary>
		private bool ShowVungleRewardedVideo(int id, Action<bool> action)
		{
			Action onDone = null;

			Action<int> onAdPlayed = delegate (int percentage)
			{
				action(percentage == 100);
				onDone();
			};

			onDone = delegate ()
			{
				VungleSystem.onAdPlayed -= onAdPlayed;
			};

			VungleSystem.onAdPlayed += onAdPlayed;

			if (VungleManager.system.ShowAd() == false)
			{
				onDone();
				return false;
			}
			return true;
		}

		/// <summary>
		/// Same loop as Chartboost_LoadInterstitialCR for the rewarded-video location, raising
		/// OnRewardedVideoLoadedEvent on success.
		/// </summary>
		private IEnumerator Chartboost_LoadRewardedVideoCR()
		{
			float successWait = 1;
			float failWait = 60;

			List<string> locations = new List<string>();
			locations.Add(settings.rewardedVideo.chartboost.Location);

			while (true)
			{
				for (int i = 0; i < locations.Count; ++i)
				{
					float wait = successWait;

					string location = locations[i];
					if (CBManager.system.IsRewardedVideoCached(location) == false)
					{
						CBManager.system.CacheRewardedVideo(location, delegate (bool success, string loc)
						{
							wait = success ? successWait : failWait;

							if (success == true)
							{
								if (OnRewardedVideoLoadedEvent != null)
								{
									OnRewardedVideoLoadedEvent(Source.Chartboost);
								}
							}
						});

						while (CBManager.system.isCachingRewardedVideo == true)
						{
							yield return null;
						}
					}

					yield return new WaitForSeconds(wait);
				}

				yield return null;
			}
		}

		/// <summary>
		/// Requests each enabled placement in turn, rewarded video first. Requests are serialized:
		/// it waits while any request is in flight, both before checking and after starting its
		/// own. The pause per placement is 1 second, or 60 after failure, using WaitForSeconds
		/// objects built once.
		/// </summary>
		private IEnumerator Tapjoy_LoadPlacementCR()
        {
			WaitForSeconds successWait = new WaitForSeconds(1f);
			WaitForSeconds failWait = new WaitForSeconds(60f);

			List<string> placements = new List<string>();
			
			if (settings.rewardedVideo.tapjoy.Priority > 0)
            {
				placements.Add(settings.rewardedVideo.tapjoy.Placement);
			}
			if (settings.interstitial.tapjoy.Priority > 0)
            {
				placements.Add(settings.interstitial.tapjoy.Placement);
			}

			while (true)
			{
				for (int i = 0; i < placements.Count; ++i)
				{
					string placement = placements[i];
					WaitForSeconds wait = successWait;

					// wait for other placement requests to finish
					while (TJManager.system.isRequestingPlacement == true)
					{
						yield return null;
					}

					if (TJManager.system.IsPlacementAvailable(placement) == false)
					{
						TJManager.system.RequestPlacement(placement, delegate (bool success, string p)
						{
							wait = success ? successWait : failWait;

							if (success == true)
							{
								// The loaded placement is matched to its ad type by string; if
								// both types share one placement, both events fire.
								if (placement == settings.interstitial.tapjoy.Placement)
								{
									if (OnInterstitialLoadedEvent != null) OnInterstitialLoadedEvent(Source.Tapjoy);
								}
								if (placement == settings.rewardedVideo.tapjoy.Placement)
								{
									if (OnRewardedVideoLoadedEvent != null) OnRewardedVideoLoadedEvent(Source.Tapjoy);
								}
							}
						});

						while (TJManager.system.isRequestingPlacement == true)
						{
							yield return null;
						}
					}

					yield return wait;
				}

				yield return null;
			}
		}

		/// <summary>
		/// Only watches: waits for the manager, stops for a dummy system, then polls each second.
		/// The event fires when an ad absent at one check is present one second later, not every
		/// second one stays available.
		/// </summary>
		private IEnumerator Vungle_CheckRewardedVideoCR()
		{
			while (VungleManager.system == null)
			{
				yield return null;
			}
			if (VungleManager.system.isDummy) yield break;

			WaitForSeconds wait = new WaitForSeconds(1f);

			while (true)
			{
				if (VungleManager.system.IsAdAvailable() == false)
                {
					yield return wait;
					if (VungleManager.system.IsAdAvailable() == true)
					{
						if (OnRewardedVideoLoadedEvent != null) OnRewardedVideoLoadedEvent(Source.Vungle);
					}
				}

				yield return wait;
			}
		}
		#endregion // Rewarded Video

		#region Banner
		/// <summary>
		/// Each pass takes the current waterfall order and tries sources one by one, waiting out
		/// suppression and offline periods before each try. The first source that shows is rotated
		/// behind its peers, the interval is waited, and a new pass starts; if none shows, the pass
		/// ends with a 5 second pause.
		/// </summary>
		private IEnumerator ShowBannerCR()
		{
			yield return new WaitForSeconds(1f);

			List<Source> orderedSources = new List<Source>();

			float interval = settings.banner.interval;

			while (true)
			{
				if (Application.internetReachability == NetworkReachability.NotReachable)
				{
					yield return null;
					continue;
				}

				int sourceCount = bannerWaterfall.GetOrderedSources(orderedSources);
				bool bannerShown = false;
				for (int i = 0; i < sourceCount; ++i)
				{
					while (supressBanners == true)
					{
						yield return null;
					}

					while (Application.internetReachability == NetworkReachability.NotReachable)
					{
						yield return null;
					}

					Source source = orderedSources[i];
					// Stays null when the source has no banner coroutine here or its coroutine
					// exits without calling back; the loop then moves to the next source.
					bool? result = null;

					if (source == Source.Amazon)
					{
						yield return StartCoroutine(Amazon_ShowBannerCR(r =>
						{
							result = r;
						}));
					}

					if (source == Source.IronSource)
                    {
						yield return StartCoroutine(IronSource_ShowBannerCR(r =>
						{
							result = r;
						}));
					}

					if (result != null)
                    {
						if (result == true)
						{
							bannerShown = true;
							bannerWaterfall.UsedSource(source);

							if (interval > 0)
							{
								yield return new WaitForSeconds(interval);
							}

							// Restarts the pass so the new rotation order applies.
							break;
						}
					}
				}

				// only delay if either source gave up or banner expired
				if (bannerShown == false)
				{
					yield return new WaitForSeconds(5);
				}

				yield return null;
			}
		}

        #region Amazon
        /// <summary>
        /// Ends with no result when the manager is missing or a dummy. Otherwise loads and shows a
        /// banner at the configured position, waits for the load callback if the call started, and,
        /// if a banner is showing, waits on duration and the suppression check, removes it and
        /// reports true; otherwise reports false.
        /// </summary>
        private IEnumerator Amazon_ShowBannerCR(Action<bool> action)
		{
			if (AMAManager.system == null) yield break;
			if (AMAManager.system.isDummy) yield break;

			Settings.BannerPosition position = settings.banner.position;
			float duration = settings.banner.duration;

			while (supressBanners == true)
			{
				yield return null;
			}

			bool opStarted = false;
			bool opFinished = false;

			// load
			AMA.BannerPosition bannerPosition = position == Settings.BannerPosition.Top ? AMA.BannerPosition.Top : AMA.BannerPosition.Bottom;
			opStarted = AMAManager.system.LoadAndShowBanner(bannerPosition, delegate (bool success)
			{
				opFinished = true;
			});

			// When LoadAndShowBanner did not start, the callback is not awaited and
			// isShowingBanner decides the result at once.
			while (opStarted == true && opFinished == false)
			{
				yield return null;
			}

			if (AMAManager.system.isShowingBanner == true)
			{
				IsShowingBanner = true;
				yield return StartCoroutine(Toolbox.Coroutines.WaitForSecondsOrCondition(duration, delegate () { return supressBanners; }));
				IsShowingBanner = false;

				AMAManager.system.RemoveBanner();

				action(true);
			}
			else
			{
				action(false);
			}
		}
		#endregion // Amazon

		#region IronSource
		/// <summary>
		/// IronSource version of Amazon_ShowBannerCR with the same steps and results.
		/// </summary>
		private IEnumerator IronSource_ShowBannerCR(Action<bool> action)
		{
			if (IS.Instance == null) yield break;
			if (IS.Instance.isDummy) yield break;

			Settings.BannerPosition position = settings.banner.position;
			float duration = settings.banner.duration;

			while (supressBanners == true)
			{
				yield return null;
			}

			bool opStarted = false;
			bool opFinished = false;

			// load
			IS.BannerPosition bannerPosition = position == Settings.BannerPosition.Top ? IS.BannerPosition.Top : IS.BannerPosition.Bottom;
			opStarted = IS.Instance.LoadAndShowBanner(bannerPosition, delegate (bool success)
			{
				opFinished = true;
			});

			while (opStarted == true && opFinished == false)
			{
				yield return null;
			}

			if (IS.Instance.isShowingBanner == true)
			{
				IsShowingBanner = true;

				yield return StartCoroutine(Toolbox.Coroutines.WaitForSecondsOrCondition(duration, delegate () { return supressBanners; }));

				IsShowingBanner = false;

				IS.Instance.RemoveBanner();

				action(true);
			}
			else
            {
				action(false);
            }
		}
		#endregion // IronSource
		#endregion // Banner
	}
}
