// The social and platform services as the player meets them: Facebook and Twitter (follow for tokens,
// share a solved puzzle), More Games, Google Play Games, Helpshift support, local notifications,
// analytics and attribution, each through the Main scene and the SDK stand-ins.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Drives the Main scene as a returning player and checks what each social or platform service
/// records after the player's taps: tokens granted, URLs opened, posts, screens shown and analytics
/// events. Returning writes the saved state and restarts so the game loads it as on a new launch.
/// OpenPuzzle and Solve then take a test from the front end to a solved puzzle, which the sharing,
/// achievement and analytics tests need. Several tests set static fields on the service classes
/// before the game starts and put them back in finally blocks, because those fields outlive any one
/// GameDriver in the shared "Game" collection.
/// </summary>
[Collection("Game")]
public class SocialServicesTests
{
	// A returning player: the tutorial puzzle solved and the privacy notice seen.
	static GameDriver Returning(bool withServer = false)
	{
		// withServer is passed through unchanged; the tests that open share links, tweet a picture
		// or load More Games ask for it.
		var game = new GameDriver(withServer: withServer);
		// The status array is indexed row by row as y * MAXACHIEVEMENTS + x, so this sets the
		// tutorial puzzle's cell at (firstpuzzleX, firstpuzzleY) to 2, the solved status.
		PlayerProgress.MiniPuzzleStatus[PlayerProgress.firstpuzzleY * PlayerProgress.MAXACHIEVEMENTS + PlayerProgress.firstpuzzleX] = 2;
		PlayerProgress.setshowngdpr();
		// The need-to-save flag is set before the forced save so these changes reach the stored
		// preferences, and the restart makes the game read them back.
		PlayerProgress.SetNeedToSave(255);
		PlayerProgress.ForcePrefsSave();
		game.Restart();
		return game;
	}

	// From the front end: the first pack, the open puzzle left of the tutorial's on the map, bought with tokens.
	static void OpenPuzzle(GameDriver game)
	{
		game.Tap(320, 536);
		game.Wait(2f);
		// CellTapPoint takes map cell coordinates, so this is the cell one column left of the
		// tutorial puzzle; the tick button then confirms buying it with tokens.
		Vector2 p = game.screen.CellTapPoint(PlayerProgress.firstpuzzleX - 1, PlayerProgress.firstpuzzleY);
		game.Tap(p.x, p.y);
		game.Tap(game.Find<NuiButton>("titleboxtickButton"));
		// The wait gives the puzzle time to open before callers tap its cells.
		game.Wait(2f);
	}

	// Taps every square of the open puzzle that its answer fills.
	static void Solve(GameDriver game)
	{
		// validGrids[0] is the open puzzle, and getPixelStatusOnAPuzzle tells whether its answer
		// fills cell (i, j), so only the filled cells are tapped.
		int size = Grid.comp.puzzlegridsize;
		for (int j = 0; j < size; j++)
			for (int i = 0; i < size; i++)
				if (TextDataCreator.comp.getPixelStatusOnAPuzzle(Grid.comp.validGrids[0], i, j))
				{
					Vector2 p = game.screen.CellTapPoint(i, j);
					game.Tap(p.x, p.y);
				}
		// The long wait lets the end-of-puzzle sequence and its popup appear before the caller
		// reads Popup.comp.
		game.Wait(5f);
	}

	[Fact]
	public void FacebookLikeGivesTokensOnceAndSharingASolvedPuzzleGrantsTheConfiguredTokens()
	{
		using (var game = Returning(withServer: true))
		{
			// The like pays a fixed 5 tokens, and the checks after the restart show that the grant
			// was saved and is not paid a second time.
			int tokens = PlayerProgress.GetTokens();
			game.Tap(game.Find<NuiButton>("fblogo"));
			Assert.Equal("https://share-host.example/", UnityHost.openedUrls.Last());
			Assert.Equal(tokens + 5, PlayerProgress.GetTokens());
			Assert.Null(game.Find<NuiButton>("fblogo"));
			// After the restart the liked flag has persisted, tokens are still tokens + 5 and the
			// button stays hidden, so the like cannot pay twice.
			game.Restart();
			Assert.True(PlayerProgress.Getlikedonfacebook());
			Assert.Equal(tokens + 5, PlayerProgress.GetTokens());
			Assert.Null(game.Find<NuiButton>("fblogo"));

			OpenPuzzle(game);
			Solve(game);
			Assert.Equal(Popup.popupid.THEMED_SECTION_BEATEN, Popup.comp.popupID);
			// The share and token counts are taken just before the tap, so the assertions measure
			// only what this tap does.
			int shared = Facebook.Unity.FB.sharedLinks.Count;
			tokens = PlayerProgress.GetTokens();
			game.Tap(game.Find<NuiButton>("facebookbutton"));
			Assert.Equal(shared + 1, Facebook.Unity.FB.sharedLinks.Count);
			Assert.Equal("https://share-host.example/images/" + FacebookWBCW.comp.solvedPuzzlePictureName, Facebook.Unity.FB.sharedLinks.Last().photoURL.ToString());
			// The reward is read from the config key NumTokensForFacebookPost rather than fixed,
			// so the test follows the config.
			Assert.Equal(tokens + Supersonic.ConfigHandler.GetInt("NumTokensForFacebookPost"), PlayerProgress.GetTokens());
			Assert.Equal(1, PlayerProgress.GetNumFaceBookPosts());
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void TwitterFollowGivesTokensOnceAndATweetOfASolvedPuzzleCarriesItsPicture()
	{
		using (var game = Returning(withServer: true))
		{
			int tokens = PlayerProgress.GetTokens();
			game.Tap(game.Find<NuiButton>("twitterlogo"));
			Assert.Equal("https://share-host.example/follow", UnityHost.openedUrls.Last());
			Assert.Equal(tokens + 5, PlayerProgress.GetTokens());
			game.Restart();
			Assert.True(PlayerProgress.Getfollowedontwitter());
			Assert.Null(game.Find<NuiButton>("twitterlogo"));
			Assert.Equal(tokens + 5, PlayerProgress.GetTokens());

			OpenPuzzle(game);
			Solve(game);
			// As with Facebook, counts are taken just before the tap, and the reward comes from
			// the config key NumTokensForTweet.
			int posts = TwitterAndroid.posts.Count;
			tokens = PlayerProgress.GetTokens();
			game.Tap(game.Find<NuiButton>("twitterButton"));
			Assert.Equal(posts + 1, TwitterAndroid.posts.Count);
			// The tweet's image must match, byte for byte, the server folder's file for the solved
			// puzzle's picture, and its status must contain the puzzle's title.
			byte[] picture = File.ReadAllBytes(Path.Combine(game.settings.serverFolder, "images", FacebookWBCW.comp.solvedPuzzlePictureName));
			Assert.Equal(picture, TwitterAndroid.posts.Last().image);
			Assert.Contains(Titles.comp.puzzleTitle.label.text, TwitterAndroid.posts.Last().status);
			Assert.Equal(tokens + Supersonic.ConfigHandler.GetInt("NumTokensForTweet"), PlayerProgress.GetTokens());
			Assert.Equal(1, PlayerProgress.GetNumTwitterTweets());
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void MoreGamesLoadsFromTheServerCountsNewGamesAndOpensAStorePageThroughTracking()
	{
		using (var game = Returning(withServer: true))
		{
			// With the server on, More Games is loaded by the end of the start, counts one new
			// game and has saved that game's icon under the persistent data path.
			Assert.True(Common.MoreGames.IsLoaded());
			Assert.Equal(1, Common.MoreGames.GetNotificationCount());
			Assert.True(File.Exists(Path.Combine(game.settings.persistentDataPath, "icon_game2.png")));
			// the badge is set when the front end opens again
			game.Tap(320, 536);
			game.Wait(2f);
			game.Back();
			game.Wait(2f);
			Assert.NotNull(game.Find<NuiPicture>("moregamesexclamation"));

			// Opening the panel must clear both the new-game count and the badge and log exactly
			// one Flurry event.
			int events = FlurryAnalytics.events.Count;
			game.Tap(game.Find<NuiButton>("likethistrythesebutton"));
			Assert.True(Common.MoreGames.IsVisible());
			Assert.Equal(0, Common.MoreGames.GetNotificationCount());
			Assert.Null(game.Find<NuiPicture>("moregamesexclamation"));
			Assert.Equal("FE_MORE_GAMES_CLICKED", FlurryAnalytics.events.Skip(events).Single().name);

			// the panel's button on a listed game (uGUI, wired in the scene file), then its close button
			var element = Object.FindObjectsOfType<Common.MoreGamesSubGameElement>().First(e => e.GameId == "game2");
			// The panel is uGUI, so the tap point comes from the button's RectTransform through
			// ScreenPosition instead of a Nui lookup.
			Vector2 p = game.screen.ScreenPosition((RectTransform)element.GetComponentInChildren<UnityEngine.UI.Button>().transform);
			game.Tap(p.x, p.y);
			game.Wait(1f);
			Assert.Equal("https://store.example/apps/game2", UnityHost.openedUrls.Last());
			// The store URL must open and a tracking request naming this game and the target game
			// must reach the server log.
			Assert.Contains(game.serverRequests, r => r.StartsWith("GET /track.php?platform=google&gamefrom=wbpc&gameto=game2 200"));
			p = game.screen.ScreenPosition((RectTransform)GameObject.Find("CloseButton").transform);
			game.Tap(p.x, p.y);
			Assert.False(Common.MoreGames.IsVisible());
			// The count is still 0 after the restart, so a game already seen does not count as new
			// again.
			game.Restart();
			Assert.Equal(0, Common.MoreGames.GetNotificationCount());
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void GooglePlayGamesSignsInFromItsButtonShowsAchievementsAndReportsThemOnReturnToTheMap()
	{
		// declineSignIn is static and set before the game starts so the start's sign-in fails; the
		// finally clears it for later tests.
		PlayGameServices.declineSignIn = true;
		try
		{
			using (var game = Returning())
			{
				Assert.False(PlayGameServices.isSignedIn());
				Assert.Null(game.Find<NuiButton>("googleachievements"));
				// It is cleared before the tap so the button's own sign-in succeeds, after which
				// the sign-in button hides and the achievements button appears.
				PlayGameServices.declineSignIn = false;
				game.Tap(game.Find<NuiButton>("googlesignin"));
				Assert.True(PlayGameServices.isSignedIn());
				Assert.Null(game.Find<NuiButton>("googlesignin"));
				game.Tap(game.Find<NuiButton>("googleachievements"));
				Assert.Equal("achievements", PlayGameServices.screensShown.Last());

				// the service knows the achievements under the ids AddGoogleItems maps
				foreach (var a in GoogleSocialGamingLookUpData.instance.achievements)
					PlayGameServices.achievementSteps[a.google_id] = 0;
				OpenPuzzle(game);
				Solve(game);
				Assert.Equal(1, PlayerProgress.GetAchievementWon(0));
				// Popups are closed one by one while one is showing and the view is still the
				// puzzle (viewMode 0); the report is expected once the map is back (viewMode 1).
				while (Popup.comp.doingPopup && Grid.comp.viewMode == 0)
				{
					game.Tap(Popup.comp.popupButton[0]);
					game.Wait(1f);
				}
				game.Wait(2f);
				Assert.Equal(1f, Grid.comp.viewMode);
				// Only achievement 0, won by this puzzle, reaches 100 steps; achievement 1 keeps
				// the 0 set above, so unwon achievements are not reported.
				Assert.Equal(100, PlayGameServices.achievementSteps["YOUR_GOOGLE_ACHIEVEMENT_ID_0"]);
				Assert.Equal(0, PlayGameServices.achievementSteps["YOUR_GOOGLE_ACHIEVEMENT_ID_1"]);
				Assert.Equal("", game.Exceptions());
			}
		}
		finally
		{
			PlayGameServices.declineSignIn = false;
		}
	}

	[Fact]
	public void TheHelpButtonOpensTheFaqWithThePlayersDetailsAndClearsTheUnreadBadge()
	{
		// The unread count is set before the game starts so the start reads it into the badge; the
		// finally sets it back to 0.
		Helpshift.HelpshiftSdk.unreadMessagesCount = 2;
		try
		{
			using (var game = Returning())
			{
				Assert.Equal(2, Popup.comp.UnreadhelpMessages);
				game.Tap(320, 536);
				game.Wait(2f);
				game.Tap(game.Find<NuiButton>("pauseButton"));
				NuiButton help = game.Find<NuiButton>("popuphelpbutton");
				Assert.NotNull(game.Find<NuiPicture>("popuphelpexclamation"));
				int opened = Helpshift.HelpshiftSdk.screensOpened.Count;
				int ended = 0;
				// The handler is attached only around the tap so that it counts just the session
				// end this tap causes.
				System.Action onEnded = () => ended++;
				Common.HS.OnSessionEndedEvent += onEnded;
				game.Tap(help);
				Common.HS.OnSessionEndedEvent -= onEnded;
				Assert.Equal("faqs", Helpshift.HelpshiftSdk.screensOpened.Skip(opened).Single());
				// The metadata sits as a dictionary under hs-custom-metadata in the last screen
				// config; the one completed puzzle is the tutorial that Returning marked solved.
				var meta = (Dictionary<string, object>)Helpshift.HelpshiftSdk.screenConfigs.Last()["hs-custom-metadata"];
				Assert.Equal(PlayerProgress.GetTokens(), meta["Tokens balance"]);
				Assert.Equal(1, meta["Puzzles complete"]);
				Assert.Equal(new[] { "non-payer" }, meta["hs-tags"]);
				Assert.Equal(1, ended);
				Assert.False(Common.HS.Instance.IsSessionActive);
				Assert.Equal(0, Popup.comp.UnreadhelpMessages);
				Assert.Equal("", game.Exceptions());
			}
		}
		finally
		{
			Helpshift.HelpshiftSdk.unreadMessagesCount = 0;
		}
	}

	[Fact]
	public void NotificationsAreAskedForAfterTheFirstPuzzleAndTheLastScheduledOneIsKept()
	{
		using (var game = Returning())
		{
			// Returning leaves the question unasked; opening the first puzzle asks it once, and
			// the value after the restart shows the answer is kept.
			Assert.Equal(0, PlayerProgress.GetAskedAboutNotifications());
			OpenPuzzle(game);
			Assert.Equal(1, PlayerProgress.GetAskedAboutNotifications());
			// spending a token with an offer on schedules the refill, nag and offer-ending notices in
			// turn, each cancelling the one before
			PlayerProgress.TokensOnSpecialOffer = 1;
			PlayerProgress.SetSpecialOfferTimeStamp(2 * 60 * 60);
			PlayerProgress.SetTokens(PlayerProgress.GetTokens() - 1);
			var mine = EtceteraAndroid.notifications.Where(n => n.title == "WBPC").ToList();
			Assert.Single(mine);
			Assert.Equal(Supersonic.TextHandler.GetString("PClocalnotificationrunoutMess"), mine[0].subtitle);
			// The range from 3590 to 3600 allows for a few seconds passing between scheduling and
			// reading a one-hour delay.
			Assert.InRange(mine[0].secondsFromNow, 3590, 3600);

			PlayerProgress.SwitchOffSpecialOffer();
			PlayerProgress.SetTokens(PlayerProgress.GetTokens() - 1);
			mine = EtceteraAndroid.notifications.Where(n => n.title == "WBPC").ToList();
			Assert.Single(mine);
			// With the offer off, the one notice left is the last scheduled, due in 7 * 24 * 60 *
			// 60 = 604800 seconds, a week.
			Assert.Equal(7 * 24 * 60 * 60, mine[0].secondsFromNow);
			game.Restart();
			Assert.Equal(1, PlayerProgress.GetAskedAboutNotifications());
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void AnalyticsEventsReachFlurryAndFacebookAndTheTenthPuzzleReachesAppsFlyer()
	{
		using (var game = Returning())
		{
			// These 8 statuses, the tutorial from Returning and the puzzle solved below add up to
			// the 10 that GetNumberOfSectionsCompleted returns.
			for (int i = 0; i < 8; i++)
				PlayerProgress.MiniPuzzleStatus[i] = 2;
			// Each log's count is taken first so that the Skip calls look only at events raised
			// during this test.
			int flurry = FlurryAnalytics.events.Count, fb = Facebook.Unity.FB.appEvents.Count, af = AppsFlyer.events.Count;
			game.Tap(game.Find<NuiButton>("fblogo"));
			Assert.Equal(new[] { "FE_FACEBOOK_LIKE" }, FlurryAnalytics.events.Skip(flurry).Select(e => e.name));
			Assert.Equal(new[] { "FE_FACEBOOK_LIKE" }, Facebook.Unity.FB.appEvents.Skip(fb).Select(e => e.name));
			OpenPuzzle(game);
			Solve(game);
			Assert.Equal(10, PlayerProgress.GetNumberOfSectionsCompleted());
			// Single also shows that the tenth completion is the only AppsFlyer event raised in
			// between.
			Assert.Equal("af_completed10puzzles", AppsFlyer.events.Skip(af).Single().name);
			Assert.Equal("", game.Exceptions());
		}
	}
}
