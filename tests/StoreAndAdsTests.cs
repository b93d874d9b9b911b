// The store and the adverts as a player meets them on a pack's map: in-app purchases (the billing
// stand-in unpaid, then set paid by the test), rewarded videos and their daily caps, interstitials and
// banners through the ad waterfall, the Tapjoy currency and offerwall, sales and special offers.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// Runs the Main scene on a pack's map and checks coins, tokens, saved prefs, popups and the
/// IronSource and Tapjoy records as the player buys, watches videos and meets sales and offers.
/// OnTheMap writes the player's save straight into PlayerPrefs, and when config values are given,
/// points the game at a copy of Resources rewritten by ResourcesWith. It then restarts and opens
/// the map. Tests act by tapping screen points, by tapping Nui controls found by name or by calling
/// Popup methods directly. Shown counts IronSource displays of one kind, so tests compare counts
/// taken before and after an action. Static purchase settings are cleared in finally blocks because
/// they outlive each GameDriver.
/// </summary>
[Collection("Game")]
public class StoreAndAdsTests
{
	// A returning player who has beaten the tutorial puzzle, with the main pack's first puzzles at the
	// given status (1 started, 2 solved), on the main pack's map. config: "key value" pairs that replace
	// the config's values.
	static GameDriver OnTheMap(int puzzles, int status, params string[] config)
	{
		// The setup hook swaps in the rewritten resources only when config values are given;
		// otherwise the game's own Resources are used.
		GameDriver game = new GameDriver(setup: s => { if (config.Length > 0) s.resourcesPath = ResourcesWith(config); });
		game.Back();
		game.Back();
		PlayerPrefs.SetInt("MiniPuzzleStatus149", 2);
		// Statuses go straight into PlayerPrefs under MiniPuzzleStatus plus the index, so puzzles
		// 0 to puzzles - 1 get the status; with puzzles at 0 the loop writes nothing.
		for (int i = 0; i < puzzles; i++)
		{
			PlayerPrefs.SetInt("MiniPuzzleStatus" + i, status);
		}
		PlayerPrefs.SetInt("showngdpr", 1);
		// Save flushes the prefs to storage before the restart reads them back.
		PlayerPrefs.Save();
		game.Restart();
		game.Tap(320, 536);
		game.Wait(3);
		// If the taps did not reach the state marked by gameStatus 2, the helper fails here rather
		// than inside the test.
		Assert.Equal(2, Example.gameStatus);
		return game;
	}

	// a copy of the game's Resources whose config has the given values (one at a time: the tests run serially)
	static string ResourcesWith(string[] values)
	{
		// The source folder is found from this test file's own path, one level up, so it does not
		// depend on the working directory.
		string from = Path.Combine(Path.GetDirectoryName(SourceFile()), "..", "Resources");
		string to = Path.Combine(Path.GetTempPath(), "store-and-ads-test-resources", "Resources");
		// The copy is deleted and rebuilt on each call, so one test's config cannot carry into the
		// next; because the path is fixed, only one rewritten config exists at a time.
		if (Directory.Exists(to))
		{
			Directory.Delete(to, true);
		}
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
		{
			string target = Path.Combine(to, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target);
		}
		string config = File.ReadAllText(Path.Combine(to, "config.txt"));
		foreach (string value in values)
		{
			string key = value.Split(' ')[0];
			// Each value is split at a space: "SaleOn 1" gives key SaleOn and value 1, and the
			// multiline pattern replaces every line that starts with SaleOn and a tab by SaleOn, a
			// tab and 1. A key with no such line matches nothing and changes nothing.
			config = System.Text.RegularExpressions.Regex.Replace(config, "(?m)^" + key + "\t.*$", key + "\t" + value.Split(' ')[1]);
		}
		File.WriteAllText(Path.Combine(to, "config.txt"), config);
		return to;
	}

	/// <summary>
	/// The CallerFilePath attribute makes path the calling source file's path when the argument is
	/// left out.
	/// </summary>
	static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = null) { return path; }

	static void TapX(GameDriver game)
	{
		// Closes the current popup with its x button and waits a second for it to go.
		game.Tap(game.Find<NuiButton>("popupxbutton"));
		game.Wait(1);
	}

	// ---- Job 1: in-app purchases ----

	[Fact]
	public void UnpaidPurchaseIsCancelledAndGrantsNothingAndRestoreFindsNothing()
	{
		using (var game = OnTheMap(0, 1))
		{
			game.Tap(84, 141);
			game.Wait(1);
			Assert.Equal(Popup.popupid.STORE_COINS, Popup.comp.popupID);
			Assert.Equal("500 coins", game.Find<NuiFlowingText>("storeboxline2Text0").text);
			game.Tap(game.Find<NuiButton>("storeboxButton0"));
			game.Wait(1);
			// The store answers unpaid by default, so buying ends in the cancelled popup, coins
			// stay at the starting 100 and the lifetime value stays 0.
			Assert.Equal(Popup.popupid.PURCHASE_CANCELLED, Popup.comp.popupID);
			Assert.Equal("Purchase cancelled", game.Find<NuiFlowingText>("popuptext2").text);
			TapX(game);
			Assert.Equal(100, PlayerProgress.GetCoins());
			Assert.Equal(0, PlayerProgress.GetlifetimeIAPvalue());

			// the map of a pack for sale: the offer bar's unlock button opens the pack store
			FrontEnd.comp.whichpuzzlepack = 7;
			game.Wait(0.1f);
			game.Tap(game.Find<NuiButton>("BuyPackIAPButton"));
			Assert.Equal(Popup.popupid.STORE_BUY_A_PACK, Popup.comp.popupID);
			game.Tap(Popup.comp.buypackIAPlowerpanel);
			game.Wait(1);
			Assert.Equal(Popup.popupid.PURCHASE_CANCELLED, Popup.comp.popupID);
			TapX(game);
			Assert.Equal(0, PlayerProgress.IsHomeSweetHomeBought());

			// The specials store is queued directly; the tap on its button at index 2 must end in
			// the restore-failed popup and grant neither item.
			Popup.comp.QueueAPopup(Popup.popupid.STORE_SPECIALS, false);
			game.Wait(1);
			game.Tap(Popup.comp.popupButton[2]);
			game.Wait(1);
			Assert.Equal(Popup.popupid.PURCHASE_RESTORE_FAIL, Popup.comp.popupID);
			Assert.Equal(0, PlayerProgress.GetNoAdverts());
			Assert.Equal(0, PlayerProgress.GetCoinDoubler());
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void PaidPurchasesGrantEachProductOnceRecordTheValueAndSave()
	{
		// Prices go into the static table before the game starts so the store shows them; the
		// finally clears both the prices and the owned products.
		UnityPurchasing.prices["wbpc.coins1"] = 1.99m;
		UnityPurchasing.prices["wbpc.tokens2"] = 4.99m;
		try
		{
			using (var game = OnTheMap(0, 1))
			{
				// answersPaid is set only after the start, so only the purchases below are
				// answered as paid.
				UnityPurchasing.answersPaid = true;
				game.Tap(84, 141);
				game.Wait(1);
				Assert.Equal("$1.99", game.Find<NuiFlowingText>("storebuybuttonText0").text);
				game.Tap(game.Find<NuiButton>("storeboxButton0"));
				game.Wait(1);
				Assert.Equal(Popup.popupid.PURCHASE_COINS_SUCCESS, Popup.comp.popupID);
				TapX(game);
				Assert.Equal(600, PlayerProgress.GetCoins());
				// The lifetime value is recorded as a whole number: 2 after the 1.99 coins, then 7
				// once the 4.99 tokens are added.
				Assert.Equal(2, PlayerProgress.GetlifetimeIAPvalue());
				Assert.Equal(1, PlayerProgress.GetNoAdverts()); // no adverts with any purchase

				int tokens = PlayerProgress.GetTokens();
				// The purchases after the first are started by calling the Popup methods directly
				// instead of tapping through the store.
				Popup.comp.purchasingTokens(1);
				game.Wait(1);
				Assert.Equal(tokens + 25, PlayerProgress.GetTokens());
				Assert.Equal(7, PlayerProgress.GetlifetimeIAPvalue());
				Popup.comp.purchasingSpecials(0);
				game.Wait(1);
				Popup.comp.purchasingSpecials(1);
				game.Wait(1);
				FrontEnd.comp.whichpuzzlepack = 5;
				Popup.comp.purchasingPack();
				game.Wait(1);
				// The pack index goes back to 0 once the purchase is done, returning the map to
				// the main pack.
				FrontEnd.comp.whichpuzzlepack = 0;
				Assert.Equal(Popup.popupid.PURCHASE_PACK_SUCCESS, Popup.comp.popupID);
				// Coins and tokens are unchanged by the specials and the pack, which grant their
				// items instead.
				Assert.Equal(600, PlayerProgress.GetCoins());
				Assert.Equal(tokens + 25, PlayerProgress.GetTokens());

				// The restart shows that each grant was saved to PlayerPrefs and not only held in
				// memory.
				game.Restart();
				Assert.Equal(600, PlayerPrefs.GetInt("Coins"));
				Assert.Equal(tokens + 25, PlayerPrefs.GetInt("Tokens"));
				Assert.Equal(1, PlayerProgress.GetCoinDoubler());
				Assert.Equal(1, PlayerProgress.GetNoAdverts());
				// Buying pack 5 is what sets the restaurant flag.
				Assert.Equal(1, PlayerProgress.IsRestaurantBought());
				Assert.Equal(7, PlayerPrefs.GetInt("lifetimeIAPvalue"));
				Assert.Equal("", game.Exceptions());
			}
			// a fresh install: a restore gives back the lasting purchases (and nothing while the store answers unpaid)
			using (var game = OnTheMap(0, 1))
			{
				// On the same fresh install, the unpaid answer comes first and must fail and grant
				// nothing; the paid one must bring back the doubler and no adverts.
				foreach (bool paid in new[] { false, true })
				{
					UnityPurchasing.answersPaid = paid;
					Popup.comp.QueueAPopup(Popup.popupid.STORE_SPECIALS, false);
					game.Wait(1);
					game.Tap(Popup.comp.popupButton[2]);
					game.Wait(1);
					Assert.Equal(paid ? Popup.popupid.PURCHASE_RESTORE_SUCCESS : Popup.popupid.PURCHASE_RESTORE_FAIL, Popup.comp.popupID);
					Assert.Equal(paid ? 1 : 0, PlayerProgress.GetCoinDoubler());
					Assert.Equal(paid ? 1 : 0, PlayerProgress.GetNoAdverts());
					TapX(game);
				}
				// The pack and the coins are not restored: the restaurant flag stays 0 and coins
				// stay at the starting 100.
				Assert.Equal(0, PlayerProgress.IsRestaurantBought());
				Assert.Equal(100, PlayerProgress.GetCoins());
				Assert.Equal("", game.Exceptions());
			}
		}
		finally
		{
			UnityPurchasing.prices.Clear();
			UnityPurchasing.ownedProducts.Clear();
		}
	}
	// ---- Job 2: rewarded videos ----

	[Fact]
	public void RewardedVideosPayCoinsAndTokensAndCountTheDailyAllowance()
	{
		// The count is taken before the game starts, since the IronSource record is static and may
		// already hold shows from earlier tests.
		int videos = Shown("rewardedvideo");
		using (var game = OnTheMap(0, 1))
		{
			int coins = PlayerProgress.GetCoins(), tokens = PlayerProgress.GetTokens();
			game.Tap(84, 141);
			game.Wait(1);
			game.Tap(game.Find<NuiButton>("watchadvertcoinsButton"));
			game.Wait(2);
			Assert.Equal(Popup.popupid.STORE_COINS, Popup.comp.popupID);
			Assert.Equal(coins + 250, PlayerProgress.GetCoins());
			// One coin video pays 250 and leaves 4 of the daily allowance of 5, the value the
			// next-day test expects after a reset.
			Assert.Equal(4, PlayerProgress.GetNumFreeCoinsFromWatchingAd());
			TapX(game);
			game.Tap(241, 141);
			game.Wait(1);
			game.Tap(game.Find<NuiButton>("watchadvertButton"));
			game.Wait(2);
			Assert.Equal(tokens + 1, PlayerProgress.GetTokens());
			Assert.Equal(4, PlayerProgress.GetNumFreeTokensFromWatchingAd());
			Assert.Equal(videos + 2, Shown("rewardedvideo"));
			game.Restart();
			// The saved key, spelled NumFreeConssLeftForWatchingAds, keeps the coin allowance
			// across the restart.
			Assert.Equal(4, PlayerPrefs.GetInt("NumFreeConssLeftForWatchingAds"));
			Assert.Equal("", game.Exceptions());
		}
	}

	[Fact]
	public void TheDailyVideoCapStopsTheAdvertsUntilTheNextDay()
	{
		using (var game = OnTheMap(0, 1))
		{
			// With the coin allowance at 0, the store shows no coin video button and no coins are
			// added.
			PlayerProgress.SetNumFreeCoinsLeftForWatchingAdverts(0);
			int coins = PlayerProgress.GetCoins();
			game.Tap(84, 141);
			game.Wait(1);
			Assert.Null(game.Find<NuiButton>("watchadvertcoinsButton"));
			Assert.Equal(coins, PlayerProgress.GetCoins());

			// A saved last play date far in the past makes the next start a new day, which resets
			// both allowances to 5.
			PlayerProgress.SetLastPlayDate(20200101);
			PlayerProgress.SaveProgress();
			game.Restart();
			Assert.Equal(5, PlayerProgress.GetNumFreeCoinsFromWatchingAd());
			Assert.Equal(5, PlayerProgress.GetNumFreeTokensFromWatchingAd());
		}
	}

	[Fact]
	public void WithoutARewardedSourceInTheWaterfallNoVideoPlaysAndNothingIsPaid()
	{
		// A priority of 0 for IronSource rewarded ads leaves the waterfall with no rewarded
		// source, so the button gives the not-available popup and nothing is shown or paid.
		using (var game = OnTheMap(0, 1, "IronSourceRewardedAdsPriority 0"))
		{
			int coins = PlayerProgress.GetCoins(), videos = Shown("rewardedvideo");
			game.Tap(84, 141);
			game.Wait(1);
			game.Tap(game.Find<NuiButton>("watchadvertcoinsButton"));
			game.Wait(2);
			Assert.Equal(Popup.popupid.FLURRY_ADS_NOT_AVAILABLE, Popup.comp.popupID);
			Assert.Equal(coins, PlayerProgress.GetCoins());
			Assert.Equal(videos, Shown("rewardedvideo"));
		}
	}

	[Fact]
	public void TheRewardScreensVideoPaysItsTokensAndGoesOnToTheMap()
	{
		using (var game = OnTheMap(0, 1))
		{
			// Opens and buys the map's first puzzle as PlayAPuzzleAndGoBackToTheMap does, then
			// solves it by tapping each cell its answer fills.
			game.Tap(36, 232);
			game.Tap(game.Find<NuiButton>("titleboxtickButton"));
			game.Wait(2);
			int puzzle = Grid.comp.validGrids[0], size = Grid.comp.puzzlegridsize;
			for (int y = 0; y < size; y++)
				for (int x = 0; x < size; x++)
					if (TextDataCreator.comp.getPixelStatusOnAPuzzle(puzzle, x, y))
					{
						Vector2 p = game.screen.CellTapPoint(x, y);
						game.Tap(p.x, p.y);
					}
			game.Wait(5);
			// Closing the completion popup leads on to the section reward screen.
			game.Tap(Popup.comp.popupButton[0]);
			game.Wait(2);
			Assert.Equal(Popup.popupid.SHOW_SECTION_REWARD, Popup.comp.popupID);
			Assert.Equal("Watch an advert +1 token", game.Find<NuiFlowingText>("rewardwatchadvertText").text);
			int tokens = PlayerProgress.GetTokens(), videos = Shown("rewardedvideo");
			game.Tap(game.Find<NuiButton>("rewardwatchadvertButton"));
			game.Wait(2);
			Assert.Equal(videos + 1, Shown("rewardedvideo"));
			// The pay follows GetRewardScreenRewardTokens rather than a fixed count, and the
			// allowance is still 5, so this video does not draw on the daily token allowance.
			Assert.Equal(tokens + PlayerProgress.GetRewardScreenRewardTokens(), PlayerProgress.GetTokens());
			Assert.Equal(1f, Grid.comp.viewModeAim);
			Assert.Equal(5, PlayerProgress.GetNumFreeTokensFromWatchingAd());
			Assert.Equal("", game.Exceptions());
		}
	}

	// Without purchases and short of tokens, once the first open puzzles are solved, the cheapest locked
	// puzzle flashes on the map after a puzzle is bought: a video opens it for free.
	[Fact]
	public void TheFlashingVideoPuzzleOpensForAVideoInsteadOfTokens()
	{
		using (var game = OnTheMap(0, 1))
		{
			foreach (int i in new[] { 129, 148, 150, 169 })
			{
				PlayerProgress.MiniPuzzleStatus[i] = 2;
			}
			// The four puzzles are marked solved before the round trip, and after it
			// Grid.comp.highlightaffordablepuzzle names the flashing puzzle.
			PlayAPuzzleAndGoBackToTheMap(game);
			int puzzle = Grid.comp.highlightaffordablepuzzle, tokens = PlayerProgress.GetTokens(), videos = Shown("rewardedvideo");
			// Puzzle ids map to cells as id % 20 for the column and id / 20 for the row: id 128
			// would be column 8, row 6.
			Vector2 p = game.screen.CellTapPoint(puzzle % 20, puzzle / 20);
			game.Tap(p.x, p.y);
			Assert.Equal("Cost Watch an advert", game.Find<NuiText>("titleboxCost").text);
			game.Tap(game.Find<NuiButton>("titleboxtickButton"));
			game.Wait(2);
			Assert.Equal(videos + 1, Shown("rewardedvideo"));
			Assert.Equal(tokens, PlayerProgress.GetTokens());
			// viewModeAim 0 means the puzzle is opening, and its MiniPuzzlesLocked pref is 0 while
			// tokens are unchanged, so the video alone unlocked it.
			Assert.Equal(0f, Grid.comp.viewModeAim);
			Assert.Equal(0, PlayerPrefs.GetInt("MiniPuzzlesLocked" + puzzle));
			Assert.Equal("", game.Exceptions());
		}
	}

	// ---- Job 3: interstitials and banners ----

	static int Shown(string kind)
	{
		// Counts the IronSource shows whose record starts with the kind and a colon, such as
		// "rewardedvideo:" or "interstitial:".
		return IronSource.Agent.shown.Count(a => a.StartsWith(kind + ":"));
	}

	// opens the map's first puzzle (bought with tokens the first time) and leaves it by the pause menu;
	// a second on the map, as the map's navigation hint comes after five seconds there and on the front end
	static void PlayAPuzzleAndGoBackToTheMap(GameDriver game)
	{
		// Tap, tick and wait open the puzzle; Back then brings up the pause popup, whose
		// back-to-map button returns. The viewMode checks confirm each end.
		game.Tap(36, 232);
		game.Wait(1);
		game.Tap(game.Find<NuiButton>("titleboxtickButton"));
		game.Wait(2);
		Assert.Equal(0f, Grid.comp.viewMode);
		game.Back();
		game.Tap(game.Find<NuiButton>("popupBackTomap"));
		game.Wait(1);
		Assert.Equal(1f, Grid.comp.viewMode);
	}

	[Fact]
	public void BackOnTheMapAfterFiveSectionsAnInterstitialShowsAndBannersUnlessNoAdvertsWasBought()
	{
		using (var game = OnTheMap(5, 1))
		{
			// The banner is already showing at start, and the first return to the map adds exactly
			// one interstitial.
			Assert.True(IronSource.Agent.isBannerShowing);
			int interstitials = Shown("interstitial");
			PlayAPuzzleAndGoBackToTheMap(game);
			Assert.Equal(interstitials + 1, Shown("interstitial"));

			// After SetNoAdverts the second return adds no interstitial, and after a short wait
			// the banner is hidden.
			PlayerProgress.SetNoAdverts();
			PlayAPuzzleAndGoBackToTheMap(game);
			Assert.Equal(interstitials + 1, Shown("interstitial"));
			game.Wait(2);
			Assert.False(IronSource.Agent.isBannerShowing);
			Assert.Equal("", game.Exceptions());
		}
	}

	// ---- Job 4: Tapjoy ----

	[Fact]
	public void TheTapjoyBalanceBecomesTokensOnceAndTheOfferwallShows()
	{
		// The balance is set before the start, so the start turns all 7 into tokens on top of the
		// starting 5 and zeroes the balance.
		TapjoyUnity.Tapjoy.currencyBalance = 7;
		using (var game = OnTheMap(0, 1))
		{
			Assert.Equal(0, TapjoyUnity.Tapjoy.currencyBalance);
			Assert.Equal(5 + 7, PlayerProgress.GetTokens());
			Assert.Equal(7, PlayerProgress.GetTapjoyTokensAwarded());
			// After the restart tokens are still 12, so the awarded balance is not paid a second
			// time.
			game.Restart();
			Assert.Equal(5 + 7, PlayerProgress.GetTokens());

			game.Tap(320, 536);
			game.Wait(3);
			game.Tap(241, 141);
			game.Wait(1);
			// The free tokens button in the token store opens the offerwall placement.
			game.Tap(game.Find<NuiButton>("freetokensButton"));
			game.Wait(1);
			Assert.Equal("offerwall", TapjoyUnity.TJPlacement.shown.Last());
			Assert.Equal("", game.Exceptions());
		}
	}

	// ---- Job 5: sales and special offers ----

	[Fact]
	public void ASaleAroundTodayShowsTheBonusAmountsInTheStore()
	{
		// With start and end both today, the sale is on now, and CoinsExtra 50 raises 500 coins to
		// 500 * 1.5 = 750, shown with the old 500 struck through.
		string today = DateTime.Now.ToString("yyyyMMdd");
		using (var game = OnTheMap(0, 1, "SaleOn 1", "CoinsExtra 50", "SaleStartDate " + today, "SaleEndDate " + today))
		{
			Assert.NotNull(game.Find<NuiButton>("salepauseButton"));
			game.Tap(84, 141);
			game.Wait(1);
			Assert.Equal("750 coins", game.Find<NuiFlowingText>("storeboxline2Text0").text);
			Assert.Equal("500", game.Find<NuiFlowingText>("storeboxline1Text0").text);
			Assert.NotNull(game.Find<NuiPicture>("strikethrough0"));
		}
		// A sale that ended yesterday is over: AreCoinsOnSale is false and the coins item gives
		// its base 500.
		string yesterday = DateTime.Now.AddDays(-1).ToString("yyyyMMdd");
		using (var game = OnTheMap(0, 1, "SaleOn 1", "CoinsExtra 50", "SaleStartDate 20200101", "SaleEndDate " + yesterday))
		{
			Assert.False(Exchange.comp.AreCoinsOnSale());
			Assert.Equal(500, Exchange.comp.GetCoinsForItemID("wbpc.coins1"));
		}
	}

	[Fact]
	public void ASpecialOfferStartsWhenItsConditionsHoldShowsItsCountdownAndEndsOnTime()
	{
		// Offer 1 needs coins under 1000 (the player has 100) and at least 1 completed puzzle (two
		// are solved); Extra 30 makes 500 coins 500 * 1.3 = 650.
		using (var game = OnTheMap(2, 2, "SpecialOffer1Available 1", "SpecialOffer1LowCoinsThreshold 1000", "SpecialOffer1CompletedPuzzles 1", "SpecialOffer1Extra 30"))
		{
			PlayerProgress.SetTokens(20);
			game.Wait(3);
			Assert.Equal(Popup.popupid.PROMOTE_SPECIALOFFER1, Popup.comp.popupID);
			Assert.True(Exchange.comp.AreCoinsOnSpecialOffer());
			Assert.Equal(650, Exchange.comp.GetCoinsForItemID("wbpc.coins1"));
			game.Tap(game.Find<NuiButton>("specialofferlowerpanel"));
			game.Wait(1);
			Assert.Equal(Popup.popupid.STORE_COINS, Popup.comp.popupID);
			Assert.Equal("650 coins", game.Find<NuiFlowingText>("storeboxline2Text0").text);
			TapX(game);
			Assert.NotNull(game.Find<NuiButton>("MapOfferBarcoinsButton"));
			// The countdown must read one hour or just under it, allowing for the seconds since
			// the offer began.
			Assert.Matches("^(00:59:[0-5][0-9]|01:00:00)$", game.Find<NuiText>("MapOfferBarcoinstimetext").text);

			// the time runs out; offered today, it does not start again before SpecialOffer1DaysBetween days
			PlayerProgress.SpecialOfferTimeStamp = PlayerProgress.GetTimeStamp() - 1;
			// The wait lets the game notice the expired timestamp: the offer ends, its bar is
			// removed and the coins item goes back to 500.
			game.Wait(2);
			Assert.False(Exchange.comp.AreCoinsOnSpecialOffer());
			Assert.Null(game.Find<NuiButton>("MapOfferBarcoinsButton"));
			Assert.Equal(500, Exchange.comp.GetCoinsForItemID("wbpc.coins1"));
			Assert.Equal("", game.Exceptions());
		}
	}
}
