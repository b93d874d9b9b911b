// What the platform service families decide on their own, through the managers the Main scene holds:
// the ad waterfall's choice of source, the store's answer while unpaid, the Tapjoy balance report,
// the sign-in and achievements, and analytics events.
using System;
using System.Linq;
using Common;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class ServiceTests
{
	// A waterfall over the scene's ad managers with Tapjoy first, Chartboost (which never caches here)
	// second and IronSource last: the ready Tapjoy video plays and reports completion; while Tapjoy
	// loads its next one, the waterfall passes the unready Chartboost and falls back to IronSource.
	[Fact]
	public void TheWaterfallPlaysTheFirstReadyRewardedVideoByPriorityAndFallsBack()
	{
		using (var game = new GameDriver())
		{
			string events = "";
			int adViews = AppsFlyer.events.Count(e => e.name == "IS_Ad_View");
			Action<AdWaterfall.Source> loaded = source => events += "loaded:" + source + " ";
			Action<int, AdWaterfall.Source, bool> shown = (id, source, completed) => events += source + ":" + completed + " ";
			AdWaterfall.OnRewardedVideoLoadedEvent += loaded;
			AdWaterfall.OnDidShowRewardedVideoEvent += shown;
			try
			{
				AdWaterfall waterfall = Waterfall(s =>
				{
					s.rewardedVideo.tapjoy.SetPriority(3);
					s.rewardedVideo.tapjoy.AddPlacement("video");
					s.rewardedVideo.chartboost.SetPriority(2);
					s.rewardedVideo.chartboost.AddLocation("Rewarded Video");
					s.rewardedVideo.ironSource.SetPriority(1);
				});
				WaitFor(game, () => events.Contains("loaded:Tapjoy"));
				events = "";

				bool? result = null;
				Assert.True(waterfall.ShowRewardedVideo(AdWaterfall.PlacementTag.MainMenu, r => result = r));
				Assert.True(waterfall.IsShowingRewardedVideo);
				Assert.False(waterfall.CanShowRewardedVideo());
				game.Wait(0.1f);
				Assert.True(result);
				Assert.False(waterfall.IsShowingRewardedVideo);
				Assert.Equal("video", TapjoyUnity.TJPlacement.shown.Last());

				result = null;
				int ironSourceShown = IronSource.Agent.shown.Count;
				Assert.True(waterfall.ShowRewardedVideo(AdWaterfall.PlacementTag.MainMenu, r => result = r));
				game.Wait(0.5f);
				Assert.True(result);
				Assert.StartsWith("rewardedvideo:", IronSource.Agent.shown.Skip(ironSourceShown).Single());
				Assert.Equal("Tapjoy:True IronSource:True ", events);
				Assert.Equal(adViews + 2, AppsFlyer.events.Count(e => e.name == "IS_Ad_View"));
			}
			finally
			{
				AdWaterfall.OnRewardedVideoLoadedEvent -= loaded;
				AdWaterfall.OnDidShowRewardedVideoEvent -= shown;
			}
			Assert.Equal("", game.Exceptions());
		}
	}

	// The config can put Amazon's interstitials before IronSource's: the loaded Amazon one shows and
	// reports its close; while Amazon loads the next, IronSource's shows instead.
	[Fact]
	public void TheWaterfallShowsTheFirstLoadedInterstitialByPriorityAndFallsBack()
	{
		using (var game = new GameDriver())
		{
			bool amazonLoaded = false;
			Action<AdWaterfall.Source> loaded = source => amazonLoaded |= source == AdWaterfall.Source.Amazon;
			AdWaterfall.OnInterstitialLoadedEvent += loaded;
			try
			{
				AdWaterfall waterfall = Waterfall(s =>
				{
					s.interstitial.amazon.SetPriority(2);
					s.interstitial.ironSource.SetPriority(1);
				});
				WaitFor(game, () => amazonLoaded);

				int closed = 0;
				int ironSourceShown = IronSource.Agent.shown.Count;
				Assert.True(waterfall.ShowInterstitial(AdWaterfall.PlacementTag.MainMenu, r => closed++));
				Assert.True(waterfall.IsShowingInterstitial);
				Assert.True(AMAManager.system.isShowingInterstitial);
				game.Wait(0.1f);
				Assert.Equal(1, closed);
				Assert.False(waterfall.IsShowingInterstitial);
				Assert.False(AMAManager.system.isShowingInterstitial);
				Assert.Equal(ironSourceShown, IronSource.Agent.shown.Count);

				Assert.True(waterfall.ShowInterstitial(AdWaterfall.PlacementTag.MainMenu, r => closed++));
				game.Wait(0.1f);
				Assert.Equal(2, closed);
				Assert.StartsWith("interstitial:", IronSource.Agent.shown.Skip(ironSourceShown).Single());
			}
			finally
			{
				AdWaterfall.OnInterstitialLoadedEvent -= loaded;
			}
			Assert.Equal("", game.Exceptions());
		}
	}

	// A second waterfall over the scene's ad managers, with the priorities given (it becomes AdWaterfall.Instance).
	static AdWaterfall Waterfall(Action<AdWaterfall.Settings> priorities)
	{
		var waterfall = new GameObject("AdWaterfall (test priorities)").AddComponent<AdWaterfall>();
		waterfall.SetInitFunc(s => { priorities(s); return true; });
		return waterfall;
	}

	static void WaitFor(GameDriver game, Func<bool> condition)
	{
		for (int i = 0; i < 300 && !condition(); i++) game.Wait(1f / 60f);
		Assert.True(condition());
	}

	// The start signs the player in to Google Play (the answer is taken as the start's, with no popup),
	// so the achievements screen opens; an achievement the game reports again (it reports every won one
	// after each puzzle) is counted once.
	[Fact]
	public void SignInAtStartLetsAchievementsShowAndCountOnce()
	{
		using (var game = new GameDriver())
		{
			SocialGamingSystem social = SocialGamingManager.system;
			Assert.IsType<GoogleSocialGaming>(social);
			Assert.True(social.IsAuthenticated());
			Assert.False(AndroidUtils.fromBoot);
			Assert.True(social.ShowAchievements());
			Assert.Equal("achievements", Prime31.PlayGameServices.screensShown.Last());

			GoogleSocialGamingLookUpData.LookupMap achievement = GoogleSocialGamingLookUpData.instance.achievements[0];
			Prime31.PlayGameServices.achievementSteps[achievement.google_id] = 0;
			try
			{
				Assert.True(social.ReportAchievement(achievement.supersonic_alias, 100f));
				Assert.True(social.ReportAchievement(achievement.supersonic_alias, 100f));
				Assert.Equal(100, Prime31.PlayGameServices.achievementSteps[achievement.google_id]);
			}
			finally
			{
				Prime31.PlayGameServices.achievementSteps.Remove(achievement.google_id);
			}
			Assert.Equal("", game.Exceptions());
		}
	}

	// Going to the background with events queued ends the analytics session; on return a new one starts.
	// A second trip with no events queued keeps that session.
	[Fact]
	public void AnAnalyticsSessionRestartsAfterTheBackground()
	{
		using (var game = new GameDriver())
		{
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_MORE_GAMES_CLICKED);
			int sessions = Prime31.FlurryAnalytics.sessionsStarted;
			UnityHost.SetFocus(false);
			UnityHost.SetFocus(true);
			game.Wait(0.1f);
			Assert.Equal(sessions + 1, Prime31.FlurryAnalytics.sessionsStarted);
			UnityHost.SetFocus(false);
			UnityHost.SetFocus(true);
			game.Wait(0.1f);
			Assert.Equal(sessions + 1, Prime31.FlurryAnalytics.sessionsStarted);
			Assert.Equal("", game.Exceptions());
		}
	}
}
