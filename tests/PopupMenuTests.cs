// The pause hub and the popups behind it (store, profile, settings, more games, main menu), the profile's
// quests, trophies, achievements, stats and daily rewards, the settings, rate this app, the GDPR popup and
// the Android back key, played through the start program's scenes.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class PopupMenuTests
{
	/// <summary>
	/// Gives the popup id only while a popup is up, so the NONE checks hold after a popup closes
	/// even though popupID keeps its last value.
	/// </summary>
	static Popup.popupid Shown { get { return Popup.comp.doingPopup ? Popup.comp.popupID : Popup.popupid.NONE; } }

	// A player who has beaten the tutorial puzzle (and solved more main pack puzzles) and seen the privacy
	// popup, back the same day (no daily reward).
	static GameDriver Returning(bool withServer = false, int solved = 0)
	{
		var game = new GameDriver(withServer);
		// MiniPuzzleStatus is indexed row by row, 20 to a row, so this is the tutorial puzzle's
		// cell; 2 is the value these tests use for a beaten puzzle.
		PlayerProgress.MiniPuzzleStatus[PlayerProgress.firstpuzzleY * 20 + PlayerProgress.firstpuzzleX] = 2;
		for (int i = 0; i < solved; i++)
		{
			// Marks the first solved cells of the main pack as beaten; these can include the
			// tutorial's cell without harm.
			PlayerProgress.MiniPuzzleStatus[i] = 2;
		}
		PlayerProgress.setshowngdpr();
		// Flagging the save and then running briefly before Restart puts the edited progress on
		// disk, so the reboot reads these flags as a returning player's data.
		PlayerProgress.SetNeedToSave(255);
		game.Wait(0.1f);
		game.Restart();
		return game;
	}

	// From the front end, the main pack's map.
	static void OpenMap(GameDriver game)
	{
		game.Tap(game.Find<NuiTouchArea>("frontendtouch"));
		game.Wait(2);
		// viewModeAim 1 is the map view, which SetPuzzleMode later turns to 0; gameStatus 2 is the
		// map, and 0 is the front end.
		Assert.Equal(1f, Grid.comp.viewModeAim);
		Assert.Equal(2, Example.gameStatus);
	}

	static void Pause(GameDriver game)
	{
		game.Tap(game.Find<NuiButton>("pauseButton"));
		// Each caller then starts from the hub, whose buttons the Press indexes below refer to.
		Assert.Equal(Popup.popupid.MAIN_GAME_PAUSE, Shown);
	}

	static void Press(GameDriver game, int button)
	{
		// The index meaning depends on the popup showing; in the hub, per the table below, 0 opens
		// the store, 1 the profile, 3 the main menu prompt, 5 the settings menu, 6 more games and
		// 8 the audio settings.
		game.Tap(Popup.comp.popupButton[button]);
	}

	[Fact]
	public void PauseHubOpensEachPopupAndReturns()
	{
		using (var game = Returning(withServer: true))
		{
			OpenMap(game);
			Pause(game);
			var opens = new (int button, Popup.popupid popup)[]
			{
				(0, Popup.popupid.STORE_MENU), (1, Popup.popupid.PROFILE_MENU), (8, Popup.popupid.SETTINGS_AUDIO),
				(5, Popup.popupid.SETTINGS_MENU), (3, Popup.popupid.MAIN_MENU_RETURN),
			};
			// After each popup, backButton returns to the hub rather than closing everything, so
			// the next pair starts from the hub again.
			foreach (var (button, popup) in opens)
			{
				Press(game, button);
				Assert.Equal(popup, Shown);
				game.Tap(Popup.comp.backButton);
				Assert.Equal(Popup.popupid.MAIN_GAME_PAUSE, Shown);
			}
			// more games: the panel covers the game until its close button shuts it, then the pause popup is back
			Press(game, 6);
			Assert.Equal(Popup.popupid.MORE_GAMES, Shown);
			Assert.True(Common.MoreGames.IsVisible());
			// The close button belongs to the more games panel's uGUI hierarchy, not to NUI, so it
			// is found by object name and placed through its RectTransform.
			Vector2 close = game.screen.ScreenPosition((RectTransform)GameObject.Find("CloseButton").transform);
			game.Tap(close.x, close.y);
			Assert.Equal(Popup.popupid.MAIN_GAME_PAUSE, Shown);

			// xButton closes the hub entirely, unlike backButton.
			game.Tap(Popup.comp.xButton);
			Assert.Equal(Popup.popupid.NONE, Shown);

			// main menu: "no" stays on the map, "yes" goes back to the front end
			Pause(game);
			Press(game, 3);
			// In the main menu prompt, button 2 is "no": the popup closes and gameStatus stays 2.
			Press(game, 2);
			Assert.Equal(Popup.popupid.NONE, Shown);
			Assert.Equal(2, Example.gameStatus);
			Pause(game);
			Press(game, 3);
			// Button 1 is "yes"; the two-second wait covers the move back to the front end.
			Press(game, 1);
			game.Wait(2);
			Assert.Equal(0, Example.gameStatus);
			// Opening the map again checks that the front end still works after the return.
			OpenMap(game);
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void BackKeyClosesPopupsThenLeavesByScreen()
	{
		using (var game = Returning())
		{
			// the front end: to the background
			game.Back();
			// On the front end the back key sends the app to the background and leaves gameStatus
			// at 0; Resume brings it back for the rest of the test.
			Assert.True(UnityHost.movedToBackground);
			Assert.Equal(0, Example.gameStatus);
			game.screen.Resume();

			// a map: its popup closes first, then the front end
			OpenMap(game);
			Pause(game);
			// With the profile open over the hub, the first Back closes the profile, the second
			// closes the hub, and the third leaves the map for the front end.
			Press(game, 1);
			game.Back();
			Assert.Equal(Popup.popupid.MAIN_GAME_PAUSE, Shown);
			game.Back();
			Assert.Equal(Popup.popupid.NONE, Shown);
			game.Back();
			game.Wait(2);
			Assert.Equal(0, Example.gameStatus);

			// a puzzle: the pause popup
			OpenMap(game);
			// Enters puzzle mode directly instead of tapping a map cell; viewModeAim 0 confirms
			// the puzzle view before Back is tried.
			Grid.comp.SetPuzzleMode();
			game.Wait(2);
			Assert.Equal(0f, Grid.comp.viewModeAim);
			game.Back();
			Assert.Equal(Popup.popupid.MAIN_GAME_PAUSE, Shown);
			Assert.Equal("", game.Exceptions());
		}
	}

	static int Today(int daysBefore = 0)
	{
		DateTime day = DateTime.Now.AddDays(-daysBefore);
		// The date as one integer, year then month then day, so year Y, month M, day D gives 10000
		// × Y + 100 × M + D; AddDays runs first, so going back across a month or year boundary
		// still gives a real date.
		return 10000 * day.Year + 100 * day.Month + day.Day;
	}

	[Fact]
	public void DailyRewardOfferedOnceADayCollectOrDouble()
	{
		using (var game = new GameDriver())
		{
			Assert.Equal(Popup.popupid.SHOW_GDPR, Shown);
			Press(game, 0);
			// Button 0 accepts the privacy notice, and on a first start the daily reward follows
			// straight away.
			Assert.Equal(Popup.popupid.GIVE_DAILY_REWARDS, Shown);
			int coins = PlayerProgress.GetCoins(), tokens = PlayerProgress.GetTokens();
			game.Tap(Popup.comp.collectButton);
			Assert.Equal(Popup.popupid.NONE, Shown);
			Assert.Equal(coins + 50, PlayerProgress.GetCoins());
			// The first day's reward is 50 coins and 1 token.
			Assert.Equal(tokens + 1, PlayerProgress.GetTokens());

			game.Restart();
			// Same day after the restart: no reward is offered, and the collected coins were
			// saved.
			Assert.Equal(Popup.popupid.NONE, Shown);
			Assert.Equal(coins + 50, PlayerProgress.GetCoins());

			// the clock passes into the next day while playing: day 2 of a run, doubled by the video
			PlayerProgress.SetLastPlayDate(Today(1));
			game.Wait(1.5f);
			Assert.Equal(Popup.popupid.GIVE_DAILY_REWARDS, Shown);
			// The day count starts at 0, so 1 is the second day of a run.
			Assert.Equal(1, PlayerProgress.GetTodaysDayNum());
			game.Tap(Popup.comp.doubleButton);
			game.Wait(3);
			// The double button plays a video, which the three-second wait lets finish; day 1's
			// reward of 75 coins and 1 token is paid twice.
			Assert.Equal(coins + 50 + 2 * 75, PlayerProgress.GetCoins());
			Assert.Equal(tokens + 1 + 2 * 1, PlayerProgress.GetTokens());
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void DailyRewardDayCountRunsOnConsecutiveDaysAndRestartsAfterAGap()
	{
		using (var game = Returning())
		{
			PlayerProgress.SetTodaysDayNum(3);
			PlayerProgress.SetLastPlayDate(Today(1));
			game.Wait(1.5f);
			// Day 3 plus a consecutive day gives 4; total days played and the last play date are
			// updated in the same pass.
			Assert.Equal(4, PlayerProgress.GetTodaysDayNum());
			Assert.Equal(2, PlayerProgress.GetTotalDaysPlayed());
			Assert.Equal(Today(), PlayerProgress.GetLastPlayDate());

			// a long run stays on the last reward
			game.Tap(Popup.comp.xButton);
			PlayerProgress.SetTodaysDayNum(5);
			PlayerProgress.SetLastPlayDate(Today(1));
			game.Wait(1.5f);
			// At day 5 a further consecutive day stays at 5, whose reward is 250 coins.
			Assert.Equal(5, PlayerProgress.GetTodaysDayNum());
			int coins = PlayerProgress.GetCoins();
			game.Tap(Popup.comp.collectButton);
			Assert.Equal(coins + 250, PlayerProgress.GetCoins());

			// a missed day starts again
			PlayerProgress.SetLastPlayDate(Today(2));
			game.Wait(1.5f);
			// A last play date two days back breaks the run, so the count restarts at 0 and the
			// popup is offered again.
			Assert.Equal(0, PlayerProgress.GetTodaysDayNum());
			Assert.Equal(Popup.popupid.GIVE_DAILY_REWARDS, Shown);
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void ProfileSkipsAQuestForCoinsThenShowsStats()
	{
		using (var game = Returning(solved: 2))
		{
			OpenMap(game);
			Pause(game);
			// Profile, then button 0 for its quests page.
			Press(game, 1);
			Press(game, 0);
			Assert.Equal(Popup.popupid.QUESTS_MENU, Shown);
			int coins = PlayerProgress.GetCoins();
			game.Tap(Popup.comp.quest2background);
			game.Tap(Popup.comp.page1Button);
			// Tapping the second quest and then page1Button skips that quest for coins; 65535 is
			// what a completed quest reads as, here for slot 1.
			Assert.Equal(65535, PlayerProgress.GetHasPlayerBeatenQuests(1));
			Assert.Equal(coins - PlayerProgress.getCostPerQuest(), PlayerProgress.GetCoins());
			Assert.Equal(Popup.popupid.QUEST_BEATEN, Shown);
			Press(game, 0);
			Assert.Equal(Popup.popupid.NONE, Shown);

			Pause(game);
			Press(game, 1);
			Press(game, 3);
			Assert.Equal(Popup.popupid.PROFILE_STATS, Shown);
			// 3 equals the number of puzzles marked beaten (the tutorial's plus the two solved
			// ones).
			Assert.Equal("3", Popup.comp.statsDataLabel[0].text);
			Assert.Equal("1", Popup.comp.statsDataLabel[3].text);
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void QuestsProgressThenCompleteAndAGroupGivesItsReward()
	{
		using (var game = Returning())
		{
			// the first puzzle earns nothing
			Quests.comp.EventHappened(Quests.questType.COMPLETEEASYSECTION);
			Assert.Equal(0, PlayerProgress.GetHasPlayerBeatenQuests(2));

			PlayerProgress.MiniPuzzleStatus[1] = 2;
			Quests.comp.EventHappened(Quests.questType.COMPLETEEASYSECTION);
			Assert.Equal(1, PlayerProgress.GetHasPlayerBeatenQuests(2));
			game.Wait(0.5f);
			// Partial progress shows the progress strip with the quest's progress text, not a
			// popup.
			Assert.False(Popup.comp.questprogressContainer.hidden);
			Assert.Equal(Quests.comp.GetQuestProgressInfoString(), Popup.comp.questprogresstext1.text);
			Assert.Equal(Popup.popupid.NONE, Shown);

			// other packs' puzzles do not count
			FrontEnd.comp.whichpuzzlepack = 1;
			Quests.comp.EventHappened(Quests.questType.COMPLETEEASYSECTION);
			FrontEnd.comp.whichpuzzlepack = 0;
			Assert.Equal(1, PlayerProgress.GetHasPlayerBeatenQuests(2));

			Quests.comp.EventHappened(Quests.questType.COMPLETEEASYSECTION);
			// The third counted event completes the quest; after the wait the strip is gone and
			// the beaten popup shows.
			Assert.Equal(65535, PlayerProgress.GetHasPlayerBeatenQuests(2));
			game.Wait(4);
			Assert.Equal(Popup.popupid.QUEST_BEATEN, Shown);
			Assert.True(Popup.comp.questprogressContainer.hidden);
			Press(game, 0);
			Assert.Equal(Popup.popupid.NONE, Shown);

			// the group's last quest: its reward
			Quests.comp.EventHappened(Quests.questType.USEAHINT);
			game.Wait(0.5f);
			Press(game, 0);
			Assert.Equal(Popup.popupid.NONE, Shown);
			// the same solve also beats a quest of the next group: each popup keeps its own quest
			string beaten = Quests.comp.findNameofValidQuestforSlotNum(0, true, false);
			Quests.comp.EventHappened(Quests.questType.COMPLETETHEMEDSECTION);
			Quests.comp.EventHappened(Quests.questType.OPENTOKENS);
			game.Wait(0.5f);
			Assert.Equal(beaten, Popup.comp.popuptext1.text);
			int coins = PlayerProgress.GetCoins();
			Press(game, 0);
			// Closing that beaten popup brings the group's reward, with getQuestReward(0) coins
			// added, and moves the first unfinished group to 1.
			Assert.Equal(Popup.popupid.SHOW_QUEST_REWARD, Shown);
			Assert.Equal(coins + TextDataCreator.comp.getQuestReward(0), PlayerProgress.GetCoins());
			Assert.Equal(1, Quests.comp.findFirstNonCompleteQuestGroup());
			Press(game, 0);
			Assert.Equal(Popup.popupid.QUEST_BEATEN, Shown);
			// The queued popup for the quest the same solve beat shows a different quest's name,
			// so each popup keeps its own quest.
			Assert.NotEqual(beaten, Popup.comp.popuptext1.text);
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void TrophyFoundBySolvingItsPuzzleOrBoughtForCoins()
	{
		using (var game = Returning())
		{
			int puzzle = 0;
			while (TextDataCreator.comp.IsSquareaTrophySquare(puzzle) == -1) puzzle++;
			int trophy = TextDataCreator.comp.IsSquareaTrophySquare(puzzle);
			int coins = PlayerProgress.GetCoins();
			Grid.comp.validGrids[0] = puzzle;
			// With validGrids[0] pointing at that puzzle, this call is the solve the test uses;
			// within half a second the trophy is owned, its coin reward is paid and the found
			// popup shows.
			PlayerProgress.SetSolvedGridStatus(false);
			game.Wait(0.5f);
			Assert.Equal(1, PlayerProgress.GetDoesPlayerOwnTrophy(trophy));
			Assert.Equal(coins + PlayerProgress.getRewardForTrophyWord(), PlayerProgress.GetCoins());
			Assert.Equal(Popup.popupid.TROPHY_WORD_FOUND, Shown);
			Press(game, 0);
			Assert.Equal(Popup.popupid.SHOW_TROPHY, Shown);
			game.Tap(Popup.comp.xButton);

			// buying one of another set from the profile's trophy page
			OpenMap(game);
			Pause(game);
			Press(game, 1);
			Press(game, 1);
			Assert.Equal(Popup.popupid.PROFILE_TROPHIES, Shown);
			// Trophies come three to a set, so trophy / 3 is its set; the test buys from the other
			// set so the bought one is not already owned (a trophy of set 0 leads to buying from
			// set 1).
			int set = trophy / 3 == 0 ? 1 : 0;
			game.Tap(Popup.comp.trophySet[set].button);
			Assert.Equal(Popup.popupid.SHOW_TROPHY, Shown);
			game.Tap(Popup.comp.circleButton[1]);
			Assert.Equal(Popup.popupid.BUY_TROPHY, Shown);
			coins = PlayerProgress.GetCoins();
			Press(game, 1);
			// circleButton[1] is the set's second trophy, index set × 3 + 1, and once it is bought
			// the button is disabled.
			Assert.Equal(1, PlayerProgress.GetDoesPlayerOwnTrophy(set * 3 + 1));
			Assert.Equal(coins - PlayerProgress.getcostpertrophy(), PlayerProgress.GetCoins());
			Assert.Equal(Popup.popupid.SHOW_TROPHY, Shown);
			Assert.True(Popup.comp.circleButton[1].disabled);
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void AchievementWonIsShownInTheProfile()
	{
		using (var game = Returning(solved: 4))
		{
			OpenMap(game);
			Achievements.comp.seeIfAchievement();
			// With four main pack puzzles and the tutorial's beaten, the test expects achievements
			// 0 and 1 to be won and 2 not.
			Assert.Equal(1, PlayerProgress.GetAchievementWon(0));
			Assert.Equal(1, PlayerProgress.GetAchievementWon(1));
			Assert.Equal(0, PlayerProgress.GetAchievementWon(2));
			game.Wait(0.5f);
			Assert.Equal(Popup.popupid.ACHIEVEMENT_SPECIFICPUZZLE, Shown);
			Press(game, 0);
			// Button 0 on the achievement popup opens the profile's achievement page, where
			// textureIndex 1 shows a won achievement and 0 one not won.
			Assert.Equal(Popup.popupid.PROFILE_ACHIEVEMENTS, Shown);
			Assert.Equal(1, Popup.comp.achievements[0].trophyPic.textureIndex);
			Assert.Equal(0, Popup.comp.achievements[2].trophyPic.textureIndex);
			game.Tap(Popup.comp.xButton);
			// Closing that page shows the next achievement's popup, which was waiting behind it.
			Assert.Equal(Popup.popupid.ACHIEVEMENT_X_SECTIONS_FOUND, Shown);
			game.Tap(Popup.comp.xButton);

			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void SettingsChangeVolumesHintsControlsAndStyleAndKeepThem()
	{
		using (var game = Returning())
		{
			OpenMap(game);
			Pause(game);
			Press(game, 8);
			Assert.Equal(Popup.popupid.SETTINGS_AUDIO, Shown);
			Vector2 knob = game.screen.ScreenPosition(Popup.comp.volume[0].slider);
			// Dragging the music knob 100 pixels left is expected to bring the volume below 0.4.
			game.Drag(knob.x, knob.y, knob.x - 100, knob.y);
			float music = Example.comp.musicVolume;
			Assert.True(music < 0.4f);
			bool hints = PlayerProgress.Gethintson();
			game.Tap(Popup.comp.playingtipsButton);
			Assert.NotEqual(hints, PlayerProgress.Gethintson());
			game.Tap(Popup.comp.ControlsAlternateButton);
			Assert.Equal(1, Grid.comp.controlmode);
			game.Tap(Popup.comp.style4Button);
			// The fourth style button gives visual style 3, counted from 0, which is also the
			// background's texture index.
			Assert.Equal(3, PlayerProgress.Getvisualstyle());
			Assert.Equal(3, Grid.comp.background.textureIndex);
			game.Tap(Popup.comp.backButton);

			game.Restart();
			// Compares the volume to three decimals, truncating each side of × 1000, so a saved
			// and reloaded float counts as unchanged.
			Assert.Equal((int)(music * 1000), (int)(Example.comp.musicVolume * 1000));
			Assert.NotEqual(hints, PlayerProgress.Gethintson());
			Assert.Equal(1, Grid.comp.controlmode);
			// The background is checked after the map opens again.
			OpenMap(game);
			Assert.Equal(3, Grid.comp.background.textureIndex);
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void SettingsMenuOpensHelpCreditsAndNotices()
	{
		using (var game = Returning())
		{
			OpenMap(game);
			Pause(game);
			Press(game, 5);
			Press(game, 0);
			Assert.Equal(Popup.popupid.SETTINGS_HELP, Shown);
			// The count is taken first so that the index points at the screen this tap opens.
			int opened = Helpshift.HelpshiftSdk.screensOpened.Count;
			game.Tap(Popup.comp.popuphelpbutton);
			Assert.Equal("faqs", Helpshift.HelpshiftSdk.screensOpened[opened]);
			game.Tap(Popup.comp.backButton);
			Press(game, 1);
			Assert.Equal(Popup.popupid.SETTINGS_CREDITS, Shown);
			// Credits and notices show their text table entries in the same label.
			Assert.Equal(Supersonic.TextHandler.GetString("PCcreditstextMess"), Popup.comp.secretmessageLabel.text);
			game.Tap(Popup.comp.backButton);
			Press(game, 2);
			Assert.Equal(Popup.popupid.SETTINGS_NOTICES, Shown);
			Assert.Equal(Supersonic.TextHandler.GetString("PCnoticestextMess"), Popup.comp.secretmessageLabel.text);
			Assert.Equal("", game.Exceptions());
		}
	}

	// Into a puzzle of the main pack's map, then back to the map through the pause popup (rate-this-app's timer run out).
	static void BackToTheMapFromAPuzzle(GameDriver game)
	{
		// Zeroing the timer lets the rate prompt appear on the return to the map.
		PlayerProgress.ratethisapptimer = 0;
		OpenMap(game);
		Grid.comp.SetPuzzleMode();
		game.Wait(2);
		game.Tap(game.Find<NuiButton>("pauseButton"));
		game.Tap(Popup.comp.popupBackTomap);
		game.Wait(2);
	}

	[Fact]
	public void RateThisAppAfterTheSectionsThumbsUpOpensTheReviewPageAndStopsAsking()
	{
		// Three solved puzzles are enough for the rate prompt to appear on the return to the map.
		using (var game = Returning(solved: 3))
		{
			BackToTheMapFromAPuzzle(game);
			Assert.Equal(Popup.popupid.RATE_THIS_APP, Shown);
			game.Tap(Popup.comp.thumbsup);
			Assert.Equal(Popup.popupid.NONE, Shown);
			Assert.Contains("market://details?id=com.valterix.wbpc", UnityHost.openedUrls);
			Assert.True(PlayerProgress.GetNoMoreRateThisApp());

			// The no-more-asking flag survives the restart, so the same route shows no prompt.
			game.Restart();
			BackToTheMapFromAPuzzle(game);
			Assert.Equal(Popup.popupid.NONE, Shown);
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void RateThisAppThumbsDownOpensTheFaq()
	{
		using (var game = Returning(solved: 3))
		{
			BackToTheMapFromAPuzzle(game);
			Assert.Equal(Popup.popupid.RATE_THIS_APP, Shown);
			int opened = Helpshift.HelpshiftSdk.screensOpened.Count;
			game.Tap(Popup.comp.thumbsdown);
			// Thumbs down opens the FAQ and also stops further asking.
			Assert.Equal("faqs", Helpshift.HelpshiftSdk.screensOpened[opened]);
			Assert.True(PlayerProgress.GetNoMoreRateThisApp());
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void GdprPopupShowsTheLegalNoticeOnceAndOpensTheFaq()
	{
		using (var game = new GameDriver())
		{
			Assert.Equal(Popup.popupid.SHOW_GDPR, Shown);
			// the served gdpr.json's English message and continue button
			Assert.Equal("We use your data to run the game and show ads.", Popup.comp.popuptext2.text);
			Assert.Equal("Continue", Popup.comp.popupLabel[0].text);
			int opened = Helpshift.HelpshiftSdk.screensOpened.Count;
			// Button 1 opens the FAQ, and the popup stays up because the notice is still
			// unanswered.
			Press(game, 1);
			Assert.Equal("faqs", Helpshift.HelpshiftSdk.screensOpened[opened]);
			Assert.Equal(Popup.popupid.SHOW_GDPR, Shown);

			// the back key closes it unanswered: shown again at the next start
			game.Back();
			Assert.Equal(Popup.popupid.GIVE_DAILY_REWARDS, Shown);
			game.Restart();
			Assert.Equal(Popup.popupid.SHOW_GDPR, Shown);
			Press(game, 0);
			// Button 0 records the answer, and after the next restart no popup is shown.
			Assert.Equal(1, PlayerProgress.Getshowngdpr());
			game.Restart();
			Assert.Equal(Popup.popupid.NONE, Shown);
			Assert.Equal("", game.Exceptions());
		}
	}
}
