/*
 * The game's main state machine (the "Demo1PlayerStateMachine" Tutorials speaks of). Awake loads the
 * config and text tables, the puzzle and quest data and the player's progress, builds the NUI in
 * dependency order and opens the front end; Update drives the fade, the popup and tutorial machines,
 * the map and puzzle views, the one-second clock and the saving. It also grants store purchases and
 * daily rewards and reports analytics and achievements.
 */
using UnityEngine;
using System;
using System.Collections;
using Supersonic;

public class Example : MonoBehaviour
{
	// newGameStatus is the state asked for, gameStatus the state FrontEnd.processFade has set up:
	// 0 front end, 1 playing (tutorial, a puzzle, or the map after one), 2 a pack's map, 3 gacha
	public static int gameStatus;
	public static int newGameStatus;
	// what the Android back key does (AndroidQuit): 0 front end, 1 map or gacha, 2 puzzle
	public static int backStatus;

	public static class GameStatus
	{
		public const int Running_FrontEnd = 0;
		public const int Running_MiniGame = 1;
		public const int Running_LegalStuff = 4;
	}

	public static class newGameStatusEnum
	{
		public const int StateInit = 0;
		public const int StateMainMenu = 2;
	}

	public enum NewGameStatus
	{
		juststarting = 1,
		playingcurrent = 2
	}

	public enum lang
	{
		ENGLISH,
		FRENCH,
		GERMAN,
		ITALIAN,
		PORTUGUESE,
		RUSSIAN,
		SPANISH
	}

	public enum flurryEvent
	{
		FE_BOUGHT_TROPHY,
		FE_BUY_COIN_DOUBLER_AD_CLICKED,
		FE_COIN_HUD_ICON_CLICKED,
		FE_DOUBLE_DAILY_REWARD_AD_WATCHED,
		FE_FACEBOOK_LIKE,
		FE_FIRST_PURCHASE,
		FE_GACHA_ALL_PUZZLES_BEATEN,
		FE_GACHA_FIRST_PUZZLE_BEATEN,
		FE_GACHA_PUZZLE_BEATEN,
		FE_GET_MORE_COINS_OK_CLICKED,
		FE_GET_MORE_TOKENS_OK_CLICKED,
		FE_MORE_GAMES_CLICKED,
		FE_NEW_REWARDED_AD_CLICKED,
		FE_NEW_REWARDED_AD_WATCHED,
		FE_NEW_REWARDSCREENREWARDED_AD_WATCHED,
		FE_NOT_ENOUGH_TOKENS_SPECIALOFFERRUNNING_CLICKED,
		FE_OPEN_PUZZLE_FOR_AD,
		FE_POSTED_TO_FACEBOOK,
		FE_PURCHASE_MADE,
		FE_PUZZLE_SECTION_UNLOCKED,
		FE_QUEST_BOUGHT,
		FE_SALE_POPUP_CLICKED,
		FE_SPECIALOFFER1_POPUP_CLICKED,
		FE_SPECIALOFFER2_POPUP_CLICKED,
		FE_SPECIALOFFER3_POPUP_CLICKED,
		FE_SPECIALOFFER4_POPUP_CLICKED,
		FE_TOKEN_HUD_ICON_CLICKED,
		FE_TWEETED_TO_TWITTER,
		FE_TWITTER_FOLLOW
	}

	// state of the analytics network's rewarded fullscreen cache
	public enum CBStatus
	{
		CB_CACHE_FAIL,
		CB_CACHING,
		CB_CACHED
	}

	static private Example m_component;
	public static Example comp {get {return m_component;}}

	public NuiControlRenderer popupBlendRenderer;
	public NuiControlRenderer frontendPackPicsBlendRenderer;
	public NuiControlRenderer popupFontRenderer;
	public NuiControlRenderer mainBlendRenderer;
	public NuiControlRenderer frontendBlendRenderer;
	public NuiControlRenderer popupTrophyRenderer;
	public NuiControlRenderer trophyFontRenderer;
	public NuiControlRenderer fontRenderer;
	public NuiControlRenderer gridFontRenderer;
	public NuiControlRenderer lisamosaicBlendRenderer;
	public NuiControlRenderer alternateBlendRenderer;
	public NuiControlRenderer belvedorBlendRenderer;
	public NuiControlRenderer gridBlendRenderer;
	public NuiControlRenderer fadeBlendRenderer;
	public NuiControlRenderer backgroundSolidRenderer;
	public NuiControlRenderer mainSolidRenderer;

	public Camera referenceCamera;

	// coins and tokens of the daily reward, by the number of days played in a row (0 to 5)
	int[] dailyRewardCoins = new int[] {50, 75, 100, 150, 200, 250};
	int[] dailyRewardTokens = new int[] {1, 1, 2, 2, 3, 5};

	// screen width over height
	public float realAspectRatio;
	// how much taller than the 2:3 reference layout the screen is
	public float orthosizescalefactor;
	// viewport of the clue text camera as the scene sets it; Grid.ScrollAroundGrid offsets it each frame
	public Rect BaseGridRect;

	public bool updateTimeFlag;
	public int TTStatus;
	public int[] menuArray = new int[256];
	public int menuArrayIndex;
	public bool showingcompletepackIAP;
	public float musicVolume = 0.5f;
	public float sfxVolume = 0.5f;

	public float advertTime;
	public bool showingFlurryFullscreenCompletedFlag;
	public CBStatus FlurryFullscreenRewardStatus;

	public IAP.Product iapproduct;
	public IAP.Product[] allProducts;
	public bool requestPurchaseOK;
	public bool requestRestoreOK;

	float secondTimer;
	int questSeconds;

	void Awake()
	{
		m_component = this;

		realAspectRatio = (float)Screen.width / Screen.height;
		orthosizescalefactor = 0.666667f / referenceCamera.aspect;
		BaseGridRect = gridFontRenderer.renderingCamera.GetComponent<Camera>().rect;
		TouchBox.orthoSize = NuiHelper.OrthoSize(referenceCamera);

		ReloadConfig();
		string text = GetDataText("TGtext");
		if (text != null)
		{
			TextHandler.SetUpTextFile(text, GetLanguageName());
		}
		else
		{
			TextHandler.SetUpTextFile((TextAsset)null, GetLanguageName());
		}

		TextDataCreator.comp.setupPuzzles();
		TextDataCreator.comp.setupSummerPuzzles();
		TextDataCreator.comp.setupWinterPuzzles();
		TextDataCreator.comp.setupPetStorePuzzles();
		TextDataCreator.comp.setupRestaurantPuzzles();
		TextDataCreator.comp.setupHomeSweetHomePuzzles();
		TextDataCreator.comp.setupWildAnimalsPuzzles();
		TextDataCreator.comp.setupThemeParkPuzzles();
		TextDataCreator.comp.setupOnTheBeachPuzzles();
		TextDataCreator.comp.setupNewYorkPuzzles();
		TextDataCreator.comp.setupParisPuzzles();
		Quests.comp.setupQuests();

		PlayerProgress.DecideAorBConsideringSaveState();
		PlayerProgress.LoadProgress();

		// each creator needs the ones before it: the colour swatches need the background, the grid
		// sits in the map's background container, the popups must exist before any style change
		NuiRoot root = NuiRoot.Create("NuiRoot", transform);
		Grid.comp.Createbackground(root);
		FrontEnd.comp.CreatePuzzleMap(root);
		Grid.comp.CreateGrid(referenceCamera, root, fontRenderer);
		Info.comp.CreateInfo(fontRenderer, root);
		Titles.comp.CreateTitles(root, fontRenderer);
		Popup2.comp.CreatePopup(root);
		Tutorials.comp.CreateTutorial(root);
		FrontEnd.comp.CreateMainMenu(fontRenderer, root);

		if (PlayerProgress.Getshowngdpr() == 0)
		{
			Popup.comp.QueueAPopup(Popup.popupid.SHOW_GDPR, false);
		}
		CheckForANewDay();

		// the first processFade sets up the front end
		gameStatus = 0;
		newGameStatus = 0;
		menuArrayIndex = 0;
		FrontEnd.comp.fadeVal = 0f;
		FrontEnd.comp.fadeDir = 1f;
	}

	void Start()
	{
		StartCoroutine(RequestProducts());
		StartCoroutine(StartAnalyticsAds());
		StartCoroutine(LoadMoreGames());
		StartCoroutine(RequestUnreadHelpMessages());
	}

	void Update()
	{
		FrontEnd.comp.processFade();
		Popup.comp.processPopup();
		Tutorials.comp.processTutorial();

		if (gameStatus == 1 || gameStatus == 2)
		{
			Grid.comp.DealWithToggleViewMode();
			Grid.comp.ScrollAroundGrid(fontRenderer);
			Grid.comp.PulseAffordable();
			Grid.comp.PulseDailyVIPOffer();
			// the offer bar's buy-a-pack button (Info), on the map of a pack that can be bought (7 to 12) and is not yet
			showingcompletepackIAP = Grid.comp.viewModeAim == 1f && PlayerProgress.Getallowpurchasepacks() == 1 && FrontEnd.comp.whichpuzzlepack >= 7 && Grid.comp.FindHasBeenBought() == 0;
		}

		Info.comp.AnimateVCText();
		Info.comp.DealWithHint();
		Info.comp.UpDateTokenText();

		secondTimer += Time.deltaTime;
		if (secondTimer >= 1f)
		{
			secondTimer -= 1f;
			PlayerProgress.DecTokenTime();
			if (updateTimeFlag)
			{
				PlayerProgress.IncMainTime();
				// the play time is saved as it runs, and with it a puzzle's grid (not at the front end: its grid is a leftover)
				if (gameStatus == 0)
				{
					PlayerProgress.SetNeedToSave(PlayerProgress.SAVE_MAINTIME);
				}
				else
				{
					PlayerProgress.SetMainTimeSave();
				}
				questSeconds++;
				if (questSeconds >= 10)
				{
					questSeconds = 0;
					Quests.comp.QuestTimeProgressed();
				}
			}
			CheckForANewDay();
			// sales and special offers are promoted on a pack's map
			if ((gameStatus == 1 || gameStatus == 2) && Grid.comp.viewModeAim == 1f && !Popup.comp.doingPopup)
			{
				Exchange.comp.StartSpecialOfferIfDue();
			}
		}

		if (gameStatus == 0)
		{
			backStatus = 0;
		}
		else if (gameStatus == 3 || Grid.comp.viewModeAim == 1f)
		{
			backStatus = 1;
		}
		else
		{
			backStatus = 2;
		}

		PlayerProgress.SaveProgress();
	}

	public static lang GetLanguageEnum()
	{
		switch (Application.systemLanguage)
		{
			case SystemLanguage.French:
				return lang.FRENCH;
			case SystemLanguage.German:
				return lang.GERMAN;
			case SystemLanguage.Italian:
				return lang.ITALIAN;
			case SystemLanguage.Portuguese:
				return lang.PORTUGUESE;
			case SystemLanguage.Russian:
				return lang.RUSSIAN;
			case SystemLanguage.Spanish:
				return lang.SPANISH;
			default:
				return lang.ENGLISH;
		}
	}

	// the text table's column name for the language: "English", "French", ...
	static string GetLanguageName()
	{
		string name = GetLanguageEnum().ToString();
		return name.Substring(0, 1) + name.Substring(1).ToLower();
	}

	static string GetDataText(string name)
	{
		if (Data.instance == null)
		{
			return null;
		}
		return Data.instance.GetText(name);
	}

	public void ReloadConfig()
	{
		string config = GetDataText("config");
		if (config != null)
		{
			ConfigHandler.Init(config);
		}
		else
		{
			ConfigHandler.Init((TextAsset)null);
		}
	}

	// a new calendar day: count it, carry on or restart the run of days, and offer the daily reward
	void CheckForANewDay()
	{
		System.DateTime now = System.DateTime.Now;
		int today = 10000*now.Year + 100*now.Month + now.Day;
		if (PlayerProgress.GetLastPlayDate() == today)
		{
			return;
		}
		System.DateTime yesterday = now.AddDays(-1);
		if (PlayerProgress.GetLastPlayDate() == 10000*yesterday.Year + 100*yesterday.Month + yesterday.Day)
		{
			PlayerProgress.SetTodaysDayNum(PlayerProgress.GetTodaysDayNum() + 1);
		}
		else
		{
			PlayerProgress.SetTodaysDayNum(0);
		}
		PlayerProgress.SetLastPlayDate(today);
		PlayerProgress.IncreaseTotalDaysPlayed();
		// the rewarded adverts a day may pay for start again
		PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay"));
		PlayerProgress.SetNumFreeCoinsLeftForWatchingAdverts(ConfigHandler.GetInt("MaxWatchableAdvertsForFreeCoinsPerDay"));
		Popup.comp.QueueAPopup(Popup.popupid.GIVE_DAILY_REWARDS, false);
	}

	// multiplier 1 for collect, 2 after the doubling video
	public void ActuallyGiveDailyRewards(int multiplier)
	{
		int day = PlayerProgress.GetTodaysDayNum();
		PlayerProgress.SetCoins(PlayerProgress.GetCoins() + dailyRewardCoins[day] * multiplier);
		PlayerProgress.GiveTokens(dailyRewardTokens[day] * multiplier);
		PlayerProgress.ForcePrefsSave();
	}

	public void setUpFlurryAnalyticsEvent(flurryEvent theEvent)
	{
		string eventName = theEvent.ToString();
		Flurry.EventParameters parameters = new Flurry.EventParameters();
		if (FlurryManager.system != null)
		{
			FlurryManager.system.LogEvent(eventName, parameters, false);
		}
		if (FacebookWBCW.comp != null)
		{
			FacebookWBCW.comp.LogEvent(eventName, parameters);
		}
	}

	public void startFlurryFullscreenRewardFetchCache()
	{
		FlurryFullscreenRewardStatus = CBStatus.CB_CACHING;
		bool fetching = FlurryManager.system != null && FlurryManager.system.FetchAd("RewardedFullscreen", Flurry.AdType.Fullscreen, (success, error) =>
		{
			FlurryFullscreenRewardStatus = success ? CBStatus.CB_CACHED : CBStatus.CB_CACHE_FAIL;
		});
		if (!fetching)
		{
			FlurryFullscreenRewardStatus = CBStatus.CB_CACHE_FAIL;
		}
	}

	public bool ShouldWeShowMoreGamesExclamation()
	{
		return Common.MoreGames.GetNotificationCount() > 0;
	}

	// reports the achievements won to the signed-in games service, under the ids AddGoogleItems registers
	public void GameCenterReportManager()
	{
		if (SocialGamingManager.system == null || GoogleSocialGamingLookUpData.instance == null)
		{
			return;
		}
		GoogleSocialGamingLookUpData.LookupMap[] items = GoogleSocialGamingLookUpData.instance.achievements;
		for (int i = 0; i < items.Length; i++)
		{
			if (PlayerProgress.GetAchievementWon(i) == 1)
			{
				SocialGamingManager.system.ReportAchievement(items[i].supersonic_alias, 100f);
			}
		}
	}

	IEnumerator RequestProducts()
	{
		while (IAPManager.system == null)
		{
			yield return null;
		}
		IAPManager.system.Request(Exchange.comp.GetAllItemIDs(), (success, error, list) =>
		{
			if (success && list != null)
			{
				allProducts = list.ToArray();
			}
		});
	}

	IEnumerator StartAnalyticsAds()
	{
		while (FlurryManager.system == null)
		{
			yield return null;
		}
		startFlurryFullscreenRewardFetchCache();
	}

	IEnumerator LoadMoreGames()
	{
		while (Main.MGconfig == null)
		{
			yield return null;
		}
		Common.MoreGames.Load(Main.MGconfig);
	}

	// the help button's badge (Popup.UnreadhelpMessages) shows the support messages not read yet
	IEnumerator RequestUnreadHelpMessages()
	{
		while (Common.HS.Instance == null || !Common.HS.Instance.IsInitialised)
		{
			yield return null;
		}
		Common.HS.OnReceivedUnreadMessageCountEvent += count => Popup.comp.UnreadhelpMessages = count;
		Common.HS.Instance.RequestUnreadMessagesCount(true);
	}

	public void OnPurchaseCompleted(IAP.PurchaseResult result, string error, IAP.Transaction transaction)
	{
		if (result == IAP.PurchaseResult.Cancelled)
		{
			ShowPurchasePopup(Popup.popupid.PURCHASE_CANCELLED);
			return;
		}
		if (result != IAP.PurchaseResult.Succeeded)
		{
			ShowPurchasePopup(Popup.popupid.PURCHASE_FAIL);
			return;
		}

		string item = (transaction != null) ? transaction.productId : iapproduct.id;
		int num = Exchange.comp.getProductNumInList(item);
		IAP.Product product = (num >= 0) ? allProducts[num] : iapproduct;
		PlayerProgress.AddtolifetimeIAPvalue(PriceTier(product));
		setUpFlurryAnalyticsEvent(flurryEvent.FE_PURCHASE_MADE);
		// the store promises no adverts with any purchase (noadswithpurchaseMess)
		PlayerProgress.SetNoAdverts();

		Popup.popupid shown = Popup.popupid.PURCHASE_FAIL;
		int tokens = Exchange.comp.GetTokensForItemID(item);
		int coins = Exchange.comp.GetCoinsForItemID(item);
		int special = Exchange.comp.GetSpecialNumberForItemID(item);
		if (tokens > 0)
		{
			PlayerProgress.LogTokensPurchase(tokens);
			PlayerProgress.GiveTokens(tokens);
			shown = Popup.popupid.PURCHASE_TOKENS_SUCCESS;
		}
		else if (coins > 0)
		{
			PlayerProgress.LogCoinsPurchase(coins);
			PlayerProgress.SetCoins(PlayerProgress.GetCoins() + coins);
			shown = Popup.popupid.PURCHASE_COINS_SUCCESS;
		}
		else if (special >= 0)
		{
			GiveSpecial(special);
			shown = Popup.popupid.PURCHASE_SPECIALS_SUCCESS;
		}
		else if (Exchange.comp.IsPackItemID(item))
		{
			GiveThisPack();
			shown = Popup.popupid.PURCHASE_PACK_SUCCESS;
		}
		PlayerProgress.ForcePrefsSave();
		PlayerProgress.SaveProgress();
		ShowPurchasePopup(shown);
	}

	public void OnRestoreCompleted(bool success, string error, IAP.TransactionList transactions)
	{
		if (!success)
		{
			ShowPurchasePopup(Popup.popupid.PURCHASE_RESTORE_FAIL);
			return;
		}
		// only the lasting purchases come back; tokens, coins and packs were used up when bought
		int restored = 0;
		if (transactions != null)
		{
			foreach (IAP.Transaction transaction in transactions)
			{
				int special = Exchange.comp.GetSpecialNumberForItemID(transaction.productId);
				if (special >= 0)
				{
					GiveSpecial(special);
					restored++;
				}
			}
		}
		PlayerProgress.ForcePrefsSave();
		PlayerProgress.SaveProgress();
		// nothing to restore is reported like a failed restore
		ShowPurchasePopup((restored > 0) ? Popup.popupid.PURCHASE_RESTORE_SUCCESS : Popup.popupid.PURCHASE_RESTORE_FAIL);
	}

	// special 0 doubles the coins won, special 1 removes the adverts
	void GiveSpecial(int special)
	{
		if (special == 0)
		{
			PlayerProgress.SetCoinDoubler();
		}
		if (special == 1)
		{
			PlayerProgress.SetNoAdverts();
		}
	}

	// the pack product unlocks every puzzle of the pack on the map
	void GiveThisPack()
	{
		switch (FrontEnd.comp.whichpuzzlepack)
		{
			case 5:
				PlayerProgress.SetRestaurantBought();
				break;
			case 7:
				PlayerProgress.SetHomeSweetHomeBought();
				break;
			case 8:
				PlayerProgress.SetWildAnimalsBought();
				break;
			case 9:
				PlayerProgress.SetThemeParkBought();
				break;
			case 10:
				PlayerProgress.SetOnTheBeachBought();
				break;
			case 11:
				PlayerProgress.SetNewYorkBought();
				break;
			case 12:
				PlayerProgress.SetParisBought();
				break;
		}
		Grid.comp.SetMapModeIconTextures();
	}

	// the price in whole currency units, rounded up
	static int PriceTier(IAP.Product product)
	{
		decimal price;
		if (product == null || !decimal.TryParse(product.price, out price))
		{
			return 0;
		}
		return (int)Math.Ceiling(price);
	}

	// replaces the PURCHASE_*_PROCESSING page with the result, or queues it if that popup has gone
	void ShowPurchasePopup(Popup.popupid result)
	{
		if (Popup.comp.doingPopup)
		{
			Popup.popupMenuArray[Popup.comp.popupMenuArrayIndex] = result;
			Popup.comp.popupStatus = Popup.popupstatus.GOTO_MENU;
		}
		else
		{
			Popup.comp.QueueAPopup(result, false);
		}
	}
}
