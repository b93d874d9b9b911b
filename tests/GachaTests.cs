// The arcade (gacha card collection): the 18 machines, paying a machine's token price for a card
// puzzle of its set, the solved card flying into the collection, the next machine opening when a set
// is complete, too few tokens, and an unfinished card puzzle continued after a restart.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[Collection("Game")]
public class GachaTests
{
	// Card 21, the last of the first machine's set, is Restaurant E1 (map cell 4 of pack 5).
	const int LastCardOfFirstSet = 21;

	static Popup.popupid Shown { get { return Popup.comp.doingPopup ? Popup.comp.popupID : Popup.popupid.NONE; } }

	// A player past the tutorial and the privacy popup who has beaten the first cards of the collection
	// (one beaten card opens the arcade); by default the first machine's set lacks only card 21.
	static GameDriver Collector(int tokens, int beatenCards = LastCardOfFirstSet)
	{
		var game = new GameDriver();
		PlayerProgress.MiniPuzzleStatus[PlayerProgress.firstpuzzleY * 20 + PlayerProgress.firstpuzzleX] = 2;
		PlayerProgress.setshowngdpr();
		for (int i = 0; i < beatenCards; i++)
		{
			PlayerProgress.MarkGachaAsBeaten(i);
		}
		PlayerProgress.SetTokens(tokens);
		PlayerProgress.SetNeedToSave(255);
		game.Wait(0.1f);
		game.Restart();
		return game;
	}

	// Scrolls the pack carousel to the arcade picture and taps it.
	static void OpenArcade(GameDriver game)
	{
		var picture = FrontEnd.comp.gachaPicture;
		for (int i = 0; i < 20 && game.screen.ScreenPosition(picture).x > 330; i++)
		{
			game.Drag(600, 536, 40, 536, 0.2f);
			game.Wait(1);
		}
		// the front end's navigation tip (after 5 s there) locks the grid until it is closed
		var tip = game.Find<NuiButton>("tutorialxbutton");
		if (tip != null)
		{
			game.Tap(tip);
		}
		game.Tap(picture);
		game.Wait(2);
		Assert.Equal(3, Example.gameStatus);
	}

	// Drags the arcade's machines up or down, slowly, until that machine is on screen.
	static void ScrollTo(GameDriver game, int machine)
	{
		for (int i = 0; i < 20; i++)
		{
			float y = game.screen.ScreenPosition(FrontEnd.comp.CardGachaMachines[machine]).y;
			if (y >= 300 && y <= 800) return;
			game.Drag(320, 620, 320, y > 800 ? 470 : 770, 1f);
			game.Wait(1);
		}
	}

	static void TapMachine(GameDriver game, int machine)
	{
		game.Tap(FrontEnd.comp.CardGachaMachines[machine]);
		game.Wait(1);
	}

	[Fact]
	public void PayingAMachineOpensACardPuzzleWhoseSolvedCardFliesIntoTheCollection()
	{
		using (var game = Collector(10))
		{
			OpenArcade(game);
			TapMachine(game, 0);
			Assert.Equal("2 tokens to play", FrontEnd.comp.CardCollectionPopupText.text);
			game.Tap(FrontEnd.comp.CardCollectionPopupOKButton);
			game.Wait(6);
			Assert.Equal(1, Example.gameStatus);
			Assert.Equal(8, PlayerProgress.GetTokens());
			Assert.Equal(LastCardOfFirstSet, PlayerProgress.GetGachaCardNum());
			Assert.Equal(5, FrontEnd.comp.whichpuzzlepack);
			Assert.Equal(4, Grid.comp.validGrids[0]);

			// solve it from the pack's answer rows, cell by cell under the clues
			string[] answer = File.ReadLines(Path.Combine(game.settings.resourcesPath, "Data", "WBPC_PuzzleRestaurant.txt"))
				.Where(l => l.StartsWith("ANSWERS")).ElementAt(4).Split('\t').Skip(2).ToArray();
			for (int r = 0; r < answer.Length; r++)
			{
				for (int c = 0; c < answer[r].Length; c++)
				{
					if (answer[r][c] != 'x') continue;
					game.Tap(game.screen.ScreenPosition(Grid.comp.downcluetext[c]).x, game.screen.ScreenPosition(Grid.comp.acrosscluetext[r]).y);
				}
			}
			Assert.Equal(Popup.popupid.THEMED_SECTION_BEATEN, Shown);
			game.Wait(4);
			game.Tap(Popup.comp.popupButton[0]);
			Assert.Equal(Popup.popupid.SHOW_SECTION_REWARD, Shown);
			game.Wait(1);
			game.Tap(Popup.comp.popupButton[0]);

			// back in the arcade, the card flies in, the set is complete and the next machine asks its price
			Assert.Equal(3, Example.gameStatus);
			Assert.True(FrontEnd.comp.gachacardrewardsprite.gameObject.activeSelf);
			Assert.True(PlayerProgress.IsThisGachaPuzzleBeaten(LastCardOfFirstSet));
			game.Wait(1);
			Assert.False(FrontEnd.comp.gachacardrewardsprite.gameObject.activeSelf);
			Assert.False(FrontEnd.comp.gachatouch.disabled);
			TapMachine(game, 1);
			Assert.False(FrontEnd.comp.CardCollectionPopup.hidden);
			Assert.Equal(PlayerProgress.GetGachaPrice(1) + " tokens to play", FrontEnd.comp.CardCollectionPopupText.text);

			game.Restart();
			Assert.True(PlayerProgress.IsThisGachaPuzzleBeaten(LastCardOfFirstSet));
			Assert.Equal(1, PlayerProgress.GetGachaSectionsBeaten(0));
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void AMachineOpensAfterTheSetBeforeItAndPlaysAnUnbeatenCardOfItsSetForItsPrice()
	{
		// sets 0-2 complete (cards 0-68), set 3 (cards 69-114) beaten up to card 108
		using (var game = Collector(10, 109))
		{
			OpenArcade(game);
			ScrollTo(game, 4);
			TapMachine(game, 4);
			Assert.True(FrontEnd.comp.CardCollectionPopup.hidden);
			ScrollTo(game, 3);
			TapMachine(game, 3);
			Assert.False(FrontEnd.comp.CardCollectionPopup.hidden);
			Assert.Equal("3 tokens to play", FrontEnd.comp.CardCollectionPopupText.text);
			game.Tap(FrontEnd.comp.CardCollectionPopupOKButton);
			game.Wait(6);
			Assert.Equal(1, Example.gameStatus);
			Assert.Equal(7, PlayerProgress.GetTokens());
			Assert.InRange(PlayerProgress.GetGachaCardNum(), 109, 114);
			Assert.Equal(3, PlayerProgress.GetGachaButtonTouchNum());
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void TooFewTokensForAMachineShowNotEnoughTokens()
	{
		using (var game = Collector(10))
		{
			OpenArcade(game);
			PlayerProgress.SetTokens(PlayerProgress.GetGachaPrice(0) - 1);
			TapMachine(game, 0);
			game.Tap(FrontEnd.comp.CardCollectionPopupOKButton);
			Assert.Equal(Popup.popupid.NOT_ENOUGH_TOKENS, Shown);
			Assert.Equal(PlayerProgress.GetGachaPrice(0) - 1, PlayerProgress.GetTokens());
			Assert.Equal(3, Example.gameStatus);
			game.Tap(game.Find<NuiButton>("popupxbutton"));
			game.Wait(1);
			Assert.Equal(Popup.popupid.NONE, Shown);
			TapMachine(game, 0);
			Assert.False(FrontEnd.comp.CardCollectionPopup.hidden);
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void AnUnfinishedCardPuzzleIsContinuedAfterARestart()
	{
		using (var game = Collector(10))
		{
			OpenArcade(game);
			TapMachine(game, 0);
			game.Tap(FrontEnd.comp.CardCollectionPopupOKButton);
			game.Wait(6);
			game.Tap(game.screen.ScreenPosition(Grid.comp.downcluetext[0]).x, game.screen.ScreenPosition(Grid.comp.acrosscluetext[0]).y);
			Assert.Equal(1, Grid.comp.pixelsonoff[0]);
			game.Tap(game.Find<NuiButton>("pauseButton"));

			game.Restart();
			OpenArcade(game);
			Assert.Equal("Continue puzzle", FrontEnd.comp.CardCollectionPopupText.text);
			game.Tap(FrontEnd.comp.CardCollectionPopupOKButton);
			game.Wait(2);
			Assert.Equal(1, Example.gameStatus);
			Assert.Equal(8, PlayerProgress.GetTokens());
			Assert.Equal(5, FrontEnd.comp.whichpuzzlepack);
			Assert.Equal(4, Grid.comp.validGrids[0]);
			Assert.Equal(1, Grid.comp.pixelsonoff[0]);
			Assert.Equal("", game.Exceptions());
		}
	}
}
