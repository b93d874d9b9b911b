// The puzzle jobs played through the start program's scenes: the pack carousel and its locks, the
// scripted tutorial puzzle, the map and its title box, buying a puzzle with tokens, playing and solving
// a puzzle (both control modes), and the progress that comes back after a restart; then the rules they
// rest on: a row's clue check, token costs and locks, and the saved grid.
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class PuzzleJobTests
{
	static Popup.popupid Shown { get { return Popup.comp.doingPopup ? Popup.comp.popupID : Popup.popupid.NONE; } }

	// A player who has beaten the tutorial puzzle and seen the privacy popup, back the same day; edit
	// changes the progress further before the restart saves and loads it.
	static GameDriver Returning(System.Action edit = null)
	{
		var game = new GameDriver();
		PlayerProgress.MiniPuzzleStatus[PlayerProgress.firstpuzzleY * 20 + PlayerProgress.firstpuzzleX] = 2;
		PlayerProgress.setshowngdpr();
		edit?.Invoke();
		PlayerProgress.SetNeedToSave(255);
		game.Wait(0.1f);
		game.Restart();
		// the front end's navigation hint (its X lies over the carousel, so closing it also picks a pack) and
		// the only-locked-puzzles hint already seen
		Tutorials.lessonStatus[(int)Tutorials.tutorialid.MAP_VIEW_NAVIGATION] = 1;
		Tutorials.lessonStatus[(int)Tutorials.tutorialid.ONLY_LOCKED_SECTIONS1] = 1;
		return game;
	}

	// Closes a hint box of Tutorials if one is up (they lock the grid and carousel until closed).
	static void CloseHint(GameDriver game)
	{
		var x = game.Find<NuiButton>("tutorialxbutton");
		if (x != null)
		{
			game.Tap(x);
		}
	}

	// Drags the carousel until the picture is in the middle.
	static void ScrollTo(GameDriver game, NuiBaseControl picture)
	{
		for (int i = 0; i < 20 && System.Math.Abs(game.screen.ScreenPosition(picture).x - 320) > 20; i++)
		{
			float dx = Mathf.Clamp(320 - game.screen.ScreenPosition(picture).x, -250, 250);
			game.Drag(320 - dx / 2, 536, 320 + dx / 2, 536, 1f);
			game.Wait(1);
		}
	}

	static void TapCell(GameDriver game, int column, int row)
	{
		Vector2 p = game.screen.CellTapPoint(column, row);
		game.Tap(p.x, p.y);
	}

	[Fact]
	public void CarouselShowsALockedPacksProgressAndFadesToAnUnlockedPacksMap()
	{
		using (var game = Returning(() =>
		{
			for (int i = 0; i < 32; i++)
			{
				PlayerProgress.SummerPuzzleStatus[i] = 2;
			}
		}))
		{
			ScrollTo(game, FrontEnd.comp.petstorePicture);
			game.Tap(FrontEnd.comp.petstorePicture);
			var locked = game.Find<NuiButton>("LockedPopup");
			Assert.NotNull(locked);
			Assert.Equal(1.5f, FrontEnd.comp.LockedPopupPadlockprogress.scale.x, 3);
			game.Tap(locked);
			Assert.Null(game.Find<NuiButton>("LockedPopup"));

			ScrollTo(game, FrontEnd.comp.summerPicture);
			game.Tap(FrontEnd.comp.summerPicture);
			// the screen fades to black over the carousel for 0.4 s, the map is set up, and the black fades
			// away over the map (half a second after the tap)
			Assert.False(FrontEnd.comp.fadebackground.hidden);
			Assert.InRange(FrontEnd.comp.fadebackground.colour.a, 0.3f, 0.8f);
			game.Wait(2);
			Assert.True(FrontEnd.comp.fadebackground.hidden);
			Assert.Equal(1, FrontEnd.comp.whichpuzzlepack);
			Assert.Equal(2, Example.gameStatus);
			Assert.Equal(1f, Grid.comp.viewMode);
			Assert.Equal(8, game.screen.GridSize());
			Assert.Equal("", game.Exceptions());
		}
	}

	// From the front end (the main pack in the middle), the main pack's map.
	static void OpenMainMap(GameDriver game)
	{
		game.Tap(game.Find<NuiTouchArea>("frontendtouch"));
		game.Wait(2);
		Assert.Equal(1f, Grid.comp.viewMode);
	}

	// Taps a puzzle on the map (index = row * 20 + column) and waits for the title box.
	static void TapPuzzle(GameDriver game, int index)
	{
		TapCell(game, index % 20, index / 20);
		game.Wait(1);
	}

	static void Tick(GameDriver game)
	{
		game.Tap(game.Find<NuiButton>("titleboxtickButton"));
		game.Wait(1.5f);
	}

	static int Cell(int column, int row) { return Grid.comp.pixelsonoff[column + row * Grid.comp.puzzlegridsize]; }

	// A player past the tutorial with puzzle 150 (8 x 8 or larger, from the data) open and unplayed.
	static GameDriver WithPuzzle150(System.Action edit = null)
	{
		return Returning(() =>
		{
			PlayerProgress.OpenMiniPuzzle(150);
			edit?.Invoke();
		});
	}

	[Fact]
	public void TutorialScriptRunsToTheSolvedPictureAndOpensTheMainPack()
	{
		using (var game = new GameDriver())
		{
			game.Back(); // privacy
			game.Tap(game.Find<NuiButton>("collectButton")); // daily reward
			game.Tap(FrontEnd.comp.tutorialPicture);
			game.Wait(2);
			Assert.Equal(1, Grid.comp.doingTutorial);
			Assert.Equal(149, Grid.comp.validGrids[0]);
			Vector2 fwd = game.screen.ScreenPosition(game.Find<NuiButton>("tutorialforward"));
			System.Action forward = () => game.Tap(fwd.x, fwd.y);
			System.Action<int, int> cell = (x, y) => TapCell(game, x, y);
			for (int i = 0; i < 4; i++) forward();
			for (int x = 0; x < 8; x++) cell(x, 1);
			forward(); forward();
			for (int y = 0; y < 8; y++) { cell(2, y); cell(6, y); }
			forward(); forward();
			game.Tap(game.Find<NuiButton>("XButton"));
			for (int y = 0; y < 8; y++) cell(0, y);
			forward(); forward();
			game.Tap(game.Find<NuiButton>("FullButton"));
			for (int x = 0; x < 8; x++) cell(x, 0);
			for (int y = 0; y < 8; y++) { cell(1, y); cell(5, y); }
			forward();
			game.Tap(game.Find<NuiButton>("XButton"));
			for (int y = 0; y < 8; y++) for (int x = 0; x < 8; x++) cell(x, y);
			forward(); forward(); forward();
			Assert.Equal(23, Grid.comp.tutorialState);
			Vector2 clue = game.screen.RowClueTapPoint(6);
			game.Tap(clue.x, clue.y);
			for (int x = 0; x < 8; x++) cell(x, 7);
			Assert.Equal(25, Grid.comp.tutorialState);
			Assert.Equal(Popup.popupid.THEMED_SECTION_BEATEN, Shown);
			Assert.Equal(2, PlayerProgress.GetStatusOfThisPuzzle(149));
			Assert.True(PlayerProgress.HasPlayerBeatenFirstPuzzle());

			game.Wait(5); // the solved picture
			game.Tap(Popup.comp.popupButton[0]); // section beaten
			game.Wait(3);
			game.Tap(Popup.comp.popupButton[0]); // reward
			game.Wait(2);
			Assert.Equal(1f, Grid.comp.viewMode);
			while (Popup.comp.doingPopup)
			{
				game.Tap(game.Find<NuiButton>("popupxbutton"));
			}
			game.Wait(1);
			// the new-puzzles hint opens the first puzzle's neighbours
			Assert.False(PlayerProgress.IsThisPuzzleLocked(148));
			Assert.False(PlayerProgress.IsThisPuzzleLocked(169));
			Assert.True(PlayerProgress.IsThisPuzzleLocked(0));
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void MapTitleBoxShowsThePuzzleAndClosesAndTheZoomedMapPansAndPinchesOut()
	{
		using (var game = WithPuzzle150())
		{
			OpenMainMap(game);
			TapPuzzle(game, 149);
			Assert.False(Titles.comp.titleboxContainer.hidden);
			Assert.Equal(1f, Grid.comp.mapzoomModeAim);
			// a solved puzzle shows its name; size and difficulty come from the data
			Assert.Equal(Supersonic.TextHandler.GetString("PCJ8Mess"), game.Find<NuiText>("titleboxnametext").text);
			int size = TextDataCreator.comp.getpuzzlesize(149);
			Assert.Contains(size + " x " + size, game.Find<NuiText>("sizeText").text);
			Assert.NotEqual("", game.Find<NuiText>("difficultyText").text);
			game.Tap(game.Find<NuiButton>("titleboxxButton"));
			Assert.True(Titles.comp.titleboxContainer.hidden);

			// a new one hides its name (and picture) until solved
			TapPuzzle(game, 150);
			Assert.Equal("???", game.Find<NuiText>("titleboxnametext").text);
			game.Tap(game.Find<NuiButton>("titleboxxButton"));

			float x = Grid.comp.mapzoomModeXoffset;
			game.Drag(500, 600, 300, 600, 0.5f);
			game.Wait(1);
			Assert.True(Grid.comp.mapzoomModeXoffset < x - 50, "drag pans the zoomed map");
			game.screen.Pinch(320, 500, 300, 100, 0.5f);
			Assert.Equal(0f, Grid.comp.mapzoomModeAim);
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void TickBuysALockedPuzzleWithTokensAndTooFewTokensLeadToTheTokensStore()
	{
		using (var game = Returning(() => PlayerProgress.SetTokens(2)))
		{
			OpenMainMap(game);
			int dear = Enumerable.Range(125, 50).First(i => TextDataCreator.comp.getTokenCost(i) > 2);
			int cheap = Enumerable.Range(125, 50).First(i => i != 149 && TextDataCreator.comp.getTokenCost(i) <= 2);
			TapPuzzle(game, dear);
			Tick(game);
			Assert.Equal(Popup.popupid.NOT_ENOUGH_TOKENS, Shown);
			Assert.True(PlayerProgress.IsThisPuzzleLocked(dear));
			Assert.Equal(2, PlayerProgress.GetTokens());
			game.Tap(Popup.comp.popupButton[0]);
			game.Wait(1);
			Assert.Equal(Popup.popupid.STORE_TOKENS, Shown);
			game.Tap(game.Find<NuiButton>("popupxbutton"));
			game.Wait(1);

			TapPuzzle(game, cheap);
			Tick(game);
			Assert.Equal(2 - TextDataCreator.comp.getTokenCost(cheap), PlayerProgress.GetTokens());
			Assert.Equal(0f, Grid.comp.viewModeAim);
			Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(cheap));
			game.Wait(0.1f);
			Assert.Equal(0, PlayerPrefs.GetInt("MiniPuzzlesLocked" + cheap));
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void SolvingAPuzzleWithFillsCrossesAndAHintRewardsAndReturnsToTheMap()
	{
		// puzzle 130: 5 x 5, the commonest size
		using (var game = Returning(() => { PlayerProgress.OpenMiniPuzzle(130); PlayerProgress.SetCoins(100); }))
		{
			OpenMainMap(game);
			TapPuzzle(game, 130);
			Tick(game);
			int n = Grid.comp.puzzlegridsize;
			System.Func<int, int, bool> answer = (x, y) => TextDataCreator.comp.getPixelStatusOnAPuzzle(130, x, y);

			// the first clue tap explains hints for free, the next one pays and solves the row
			Vector2 clue = game.screen.RowClueTapPoint(0);
			game.Tap(clue.x, clue.y);
			Assert.Equal(Popup.popupid.PLACE_A_PIECE, Shown);
			game.Tap(game.Find<NuiButton>("popupxbutton"));
			game.Tap(clue.x, clue.y);
			Assert.Equal(100 - PlayerProgress.getcostperreveal(), PlayerProgress.GetCoins());
			for (int x = 0; x < n; x++) Assert.Equal(answer(x, 0) ? 1 : 2, Cell(x, 0));
			Assert.Equal(1, Grid.comp.acrosssolved[0]);

			// X mode crosses an empty cell, Full mode fills; a drag paints along a row
			int empty = Enumerable.Range(0, n).First(x => !answer(x, 1));
			game.Tap(game.Find<NuiButton>("XButton"));
			TapCell(game, empty, 1);
			Assert.Equal(2, Cell(empty, 1));
			game.Tap(game.Find<NuiButton>("FullButton"));
			Vector2 a = game.screen.CellTapPoint(0, n - 1), b = game.screen.CellTapPoint(n - 1, n - 1);
			game.Drag(a.x, a.y, b.x, b.y, 0.6f);
			Assert.All(Enumerable.Range(0, n), x => Assert.Equal(1, Cell(x, n - 1)));
			Assert.Equal(Enumerable.Range(0, n).All(x => answer(x, n - 1)) ? 1 : 0, Grid.comp.acrosssolved[n - 1]);
			for (int x = 0; x < n; x++) if (!answer(x, n - 1)) TapCell(game, x, n - 1); // Full mode: clears

			int coins = PlayerProgress.GetCoins();
			int reward = TextDataCreator.comp.getSectionReward(130);
			for (int y = 1; y < n; y++)
				for (int x = 0; x < n; x++)
					if (answer(x, y) && Cell(x, y) != 1) TapCell(game, x, y);
			Assert.Equal(2, PlayerProgress.GetStatusOfThisPuzzle(130));
			Assert.Equal(Popup.popupid.THEMED_SECTION_BEATEN, Shown);
			game.Wait(4);
			Assert.True(FrontEnd.comp.solvedpuzzlepic.gameObject.activeSelf);
			game.Tap(Popup.comp.popupButton[0]);
			Assert.Equal(Popup.popupid.SHOW_SECTION_REWARD, Shown);
			game.Tap(Popup.comp.popupButton[0]);
			game.Wait(2);
			Assert.Equal(coins + reward, PlayerProgress.GetCoins());
			Assert.Equal(1f, Grid.comp.viewModeAim);
			Assert.Equal(2, PlayerPrefs.GetInt("MiniPuzzleStatus130"));
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void ControlMode1MovesACursorAndFillsTheAnchoredRectangle()
	{
		// chosen in the settings, as Popup2 does
		using (var game = WithPuzzle150(() => { Grid.comp.controlmode = 1; PlayerProgress.setstoredcontrolmethod(1); }))
		{
			Assert.Equal(1, Grid.comp.controlmode);
			OpenMainMap(game);
			TapPuzzle(game, 150);
			Tick(game);
			TapCell(game, 1, 1);
			Assert.Equal(0, Cell(1, 1)); // a tap only places the cursor
			Vector2 a = game.screen.CellTapPoint(1, 1), b = game.screen.CellTapPoint(3, 2);
			game.Drag(a.x, a.y, a.x, a.y, 1f); // hold: pins the anchor
			Assert.Equal(1, Grid.comp.controlmode1subcontrol);
			game.Drag(a.x, a.y, b.x, b.y, 0.5f);
			game.Tap(game.Find<NuiButton>("FullButton"));
			for (int y = 0; y < 4; y++)
				for (int x = 0; x < 5; x++)
					Assert.Equal(x >= 1 && x <= 3 && y >= 1 && y <= 2 ? 1 : 0, Cell(x, y));
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void ProgressComesBackAfterARestartAndTokensRegenerateOnTheTimer()
	{
		using (var game = WithPuzzle150(() => { PlayerProgress.SetTokens(2); PlayerProgress.SetCoins(77); }))
		{
			OpenMainMap(game);
			TapPuzzle(game, 150);
			Tick(game);
			Assert.True(Example.comp.updateTimeFlag);
			int played = PlayerProgress.getMainTime();
			game.Wait(3);
			Assert.InRange(PlayerProgress.getMainTime() - played, 2, 4);
			game.Tap(game.Find<NuiButton>("pauseButton")); // the clock stops under the popup
			Assert.False(Example.comp.updateTimeFlag);
			played = PlayerProgress.getMainTime();
			game.Wait(2);
			Assert.Equal(played, PlayerProgress.getMainTime());
			game.Tap(Popup.comp.xButton);
			// quit from inside the puzzle: the clock has saved the play time and the grid
			TapCell(game, 0, 0);
			TapCell(game, 2, 1);
			game.Wait(1);
			played = PlayerProgress.getMainTime();
			game.Restart();

			Assert.InRange(PlayerProgress.getMainTime(), played, played + 3); // and the 2 s since the start
			Assert.Equal(2, PlayerProgress.GetTokens());
			Assert.Equal(77, PlayerProgress.GetCoins());
			Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(150));
			Assert.False(PlayerProgress.IsThisPuzzleLocked(150));
			Assert.True(PlayerProgress.IsThisPuzzleLocked(128));
			OpenMainMap(game);
			TapPuzzle(game, 150);
			Tick(game);
			Assert.Equal(1, Cell(0, 0));
			Assert.Equal(1, Cell(2, 1));
			Assert.Equal(0, Cell(1, 0));

			// the next token is due now (saved token time): it comes within a second
			System.DateTime t = System.DateTime.Now;
			PlayerPrefs.SetInt("TokenTime", t.Hour * 3600 + t.Minute * 60 + t.Second);
			game.Restart();
			game.Wait(1.1f);
			Assert.Equal(3, PlayerProgress.GetTokens());
			Assert.Equal("", game.Exceptions());
		}
	}

	// ---- the rules the jobs rest on ----

	// A row's clue is met by its runs of filled cells, wherever they lie, and no longer once another
	// cell joins or starts a run; crossed cells count as empty.
	[Fact]
	public void ARowsClueIsMetByItsRunsNotByTheAnswersCells()
	{
		using (var game = WithPuzzle150())
		{
			OpenMainMap(game);
			TapPuzzle(game, 150);
			Tick(game);
			int n = Grid.comp.puzzlegridsize;
			bool[] row = Enumerable.Range(0, n).Select(x => TextDataCreator.comp.getPixelStatusOnAPuzzle(150, x, 0)).ToArray();
			int first = System.Array.IndexOf(row, true);
			Assert.True(first > 0, "the data's row 0 starts empty");
			System.Action<int, int> set = (x, v) => Grid.comp.SetPuzzleSquareSprite(x, 0, v, n, false, 0);
			// the answer's runs moved one cell left, the freed cells crossed
			for (int x = 0; x < n; x++) set(x, x + 1 < n && row[x + 1] ? 1 : 2);
			Assert.Equal(1, Grid.comp.acrosssolved[0]);
			int gap = Enumerable.Range(0, n - 1).First(x => x + 1 < n && !row[x + 1]);
			set(gap, 1);
			Assert.Equal(0, Grid.comp.acrosssolved[0]);
			set(gap, 0);
			Assert.Equal(1, Grid.comp.acrosssolved[0]);
			Assert.Equal(1, PlayerProgress.GetStatusOfThisPuzzle(150));
		}
	}

	// In a colour pack (New York) a row or column of alternating colours, nine cells or more, holds more
	// runs than the eight its clue has room for; it is simply not solved.
	[Fact]
	public void AColourRowOrColumnOfMoreRunsThanItsClueHoldsIsNotSolved()
	{
		using (var game = Returning(() =>
		{
			for (int i = 0; i < 100; i++)
			{
				PlayerProgress.OnTheBeachPuzzleStatus[i] = 2;
			}
			PlayerProgress.SetTokens(100);
		}))
		{
			ScrollTo(game, FrontEnd.comp.newyorkPicture);
			game.Tap(FrontEnd.comp.newyorkPicture);
			game.Wait(2);
			CloseHint(game);
			Assert.Equal(11, FrontEnd.comp.whichpuzzlepack);
			int big = Enumerable.Range(0, 225).First(i => TextDataCreator.comp.getpuzzlesize(i) > 8);
			TapCell(game, big % 15, big / 15);
			game.Wait(1);
			Tick(game);
			int n = Grid.comp.puzzlegridsize;
			Assert.True(n > 8);
			for (int k = 0; k < n; k++)
			{
				Grid.comp.SetPuzzleSquareSprite(k, 0, 1, n, false, k % 2);
				Grid.comp.SetPuzzleSquareSprite(0, k, 1, n, false, k % 2);
			}
			Assert.Equal("", game.Exceptions());
			Assert.Equal(0, Grid.comp.acrosssolved[0]);
			Assert.Equal(0, Grid.comp.downsolved[0]);
		}
	}

	// Token costs come from the pack's TOKENCOST data, a solved puzzle's replay from the config's
	// CostPerTimedChallenge; replaying takes those tokens and marks the puzzle as replayed (3).
	[Fact]
	public void ASolvedPuzzleReplaysForTheConfigsPriceAndLocksFollowTheSaveData()
	{
		using (var game = Returning(() => PlayerProgress.SetTokens(3)))
		{
			Assert.Equal(Supersonic.ConfigHandler.GetInt("CostPerTimedChallenge"), TextDataCreator.comp.getTokenCost(149));
			Assert.True(PlayerProgress.IsThisPuzzleLocked(0));
			Assert.False(PlayerProgress.IsThisPuzzleLocked(149));
			OpenMainMap(game);
			TapPuzzle(game, 149);
			Tick(game);
			Assert.Equal(3, PlayerProgress.GetStatusOfThisPuzzle(149));
			Assert.Equal(3 - Supersonic.ConfigHandler.GetInt("CostPerTimedChallenge"), PlayerProgress.GetTokens());
			Assert.Equal(0f, Grid.comp.viewModeAim);
		}
	}

	// The paused grid of every cell value survives the two-bits-a-cell packing across a restart.
	[Fact]
	public void APausedGridRoundTripsThroughTheSavedWords()
	{
		using (var game = WithPuzzle150())
		{
			OpenMainMap(game);
			TapPuzzle(game, 150);
			Tick(game);
			for (int i = 0; i < 225; i++)
			{
				Grid.comp.pixelsonoff[i] = (i * 7 + i / 15) % 3;
			}
			PlayerProgress.UpDateSaveForThisPuzzle(150);
			game.Wait(0.1f);
			game.Restart();
			PlayerProgress.RestorePuzzleFromSaveData(150);
			for (int i = 0; i < 225; i++)
			{
				Assert.Equal((i * 7 + i / 15) % 3, Grid.comp.pixelsonoff[i]);
			}
		}
	}
}
