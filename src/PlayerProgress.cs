/*
 * Holds the player's progress, currency, settings, ad-network options and special-offer tuning as
 * static fields of one partial class, so every part of the game reads and writes the same single
 * copy. InitialisePlayerProgress resets this state to new-game defaults. It zeroes the per-pack
 * status arrays, paused-board buffers and gacha tables, rebuilds each pack's lock table and reads
 * most tunables from the config handler. NeedtoSave is a bitmask built from the SAVE_ constants
 * that records which parts of the state need writing. SetToSaveEverything and ForcePrefsSave set
 * bits in that mask.
 */
using UnityEngine;
using SimpleJSON;
using System;
using UnityEngine.SceneManagement;
using UnityEngine.Purchasing;

public partial class PlayerProgress {
	/// <summary>
	/// Set to -1 on reset, meaning no trophy has been recorded as last found; the themed-puzzle
	/// counterpart below follows the same convention.
	/// </summary>
	public static int LastTrophyFound = -1;
	public static int LastThemedPuzzleCompleted = -1;
	/// <summary>
	/// Capacity constants that bound the reset loops below; each array they index must hold at
	/// least this many entries, or the loops throw IndexOutOfRangeException.
	/// </summary>
	public const int MAXACHIEVEMENTS=20;
	public const int MAXQUESTS=100;
	public const int MAXTROPHIES=50;
	public const int MAXMINIPUZZLES=400;
	public const int MAXSUMMERPUZZLES=64;
	public const int MAXWINTERPUZZLES=64;
	public const int MAXPETSTOREPUZZLES=100;
	public const int MAXRESTAURANTPUZZLES=100;
	public const int MAXHOMESWEETHOMEPUZZLES=100;
	public const int MAXWILDANIMALSPUZZLES=100;
	public const int MAXTHEMEPARKPUZZLES=100;
	public const int MAXONTHEBEACHPUZZLES=100;
	public const int MAXNEWYORKPUZZLES=225;
	public const int MAXPARISPUZZLES=225;

	/// <summary>
	/// Bitmask of the SAVE_ constants below; bits are added with OR so several pending sections can
	/// be flagged at once.
	/// </summary>
	static int NeedtoSave;
	static int EverythingOpen;
	static int promotedalternatecontrolsflag;
	static int givenfreecoinsflag;
	static int visualstyle;
	static int mapxscroll;
	/// <summary>
	/// Initialised to zero here and zeroed again on reset, so a fresh game never starts with this
	/// flag set.
	/// </summary>
	static int shownnowplayafterdark=0;
	static int AorB;
	static int showngdpr;
	/// <summary>
	/// Starts at 0 on load but is reassigned a random value by InitialisePlayerProgress.
	/// </summary>
	static int ReplayPuzzleOfferRewardCount = 0;
	static int PromoOrSocial;
	static int showbackgroundpic;

	/// <summary>
	/// Current coin balance; on reset it comes from the InitialCoins config key rather than a
	/// constant.
	/// </summary>
	static int Coins;
	static int TotalCoinsSpent;
	static int NumTimesShownDoublerAdvert;
	static int TotalCoinsWon;
	static int Tokens;
	static int RewardedTokens;
	static int NumberOfSquaresSolved;
	static int totalRVsWatched;
	static int tapjoytokensawarded;
	static int totaldaysplayed;
	/// <summary>
	/// Purchase totals and dates start at 0 and -1, so -1 marks "no purchase date recorded" after a
	/// reset.
	/// </summary>
	public static int TotalCoinsPurchased=0;
	public static int DateOfLastCoinsPurchase = -1;
	public static int TotalTokensPurchased = 0;
	public static int DateOfLastTokensPurchase = -1;
	
	/// <summary>
	/// Per-pack availability switches, all read from config keys of the same name on reset.
	/// </summary>
	public static int SummerPackAvailable;
	public static int WinterPackAvailable;
	public static int PetStorePackAvailable;
	public static int RestaurantPackAvailable;
	public static int HomeSweetHomePackAvailable;
	public static int WildAnimalsPackAvailable;
	public static int ThemeParkPackAvailable;
	public static int OnTheBeachPackAvailable;
	public static int promoWBWS;
	public static int promoWBSD;
	public static int promoWBCW;
	public static int promoWBJS;
	public static int promoWBMJ;
	public static int promoWBST;

	static int CoinDoubler;
	static int NoAdverts;
	static int AskedAboutNotifications;
	static int timestamp;
	static int TodaysDayNum;
	static int LastPlayDate;
	
	/// <summary>
	/// Volumes are kept as integers on a 0 to 1000 scale and divided by 1000 when handed to the
	/// audio settings.
	/// </summary>
	static int MusicVol;
	static int SFXVol;
	static int NoMoreRateThisApp;
	static int NoMoreRateThisAppv1point4;
	static int NoMoreRateThisAppv1point6;
	static int NoMoreRateThisAppv2point1;
	
	public static int CoinsOnSpecialOffer;
	public static int TokensOnSpecialOffer;
	public static int CoinsExtraPercentage;
	public static int TokensExtraPercentage;
	public static int SpecialOffer1LastDateOffered;
	public static int SpecialOffer2LastDateOffered;
	public static int SpecialOffer3LastDateOffered;
	public static int SpecialOffer4LastDateOffered;
	public static int SpecialOfferTimeStamp;
	
	public static int RestaurantBought;
	public static int HomeSweetHomeBought;
	public static int WildAnimalsBought;
	public static int ThemeParkBought;
	public static int OnTheBeachBought;
	public static int NewYorkBought;
	public static int ParisBought;
	/// <summary>
	/// Reset to 0 by InitialisePlayerProgress.
	/// </summary>
	static int PuzzleTime;
	/// <summary>
	/// Seeded from the same config key as TimeToNewToken1, so it starts equal to the first
	/// regeneration interval.
	/// </summary>
	static int TokenTime;

	public static int GachaPuzzleStatus;
	public static int GachaWhichPuzzlePack;
	public static int GachaWhichPuzzle;
	public static int GachaYscroll;
	public static int GachaWhichButtonTouchNum;
	public static int GachaCardNum;

	static int NumFreeTokensLeftForWatchingAds;
	static int NumFreeCoinsLeftForWatchingAds;
	static int AdvertsWatchedCount;
	static int VideoAdvertStartPoint;
	static int AdvertsNeededToGetAToken;
	static int NumFacebookPosts;
	static int NumTwitterTweets;
	static int LastTapjoyAmount;

	static int DateFirstPlayed;
	static int touchedhintorgoldengrid;
	static int touchedpausebutton;
	static int touchedprogressbutton;
	static int touchedtimebutton;
	static int hintson;
	static int likedonfacebook;
	static int followedontwitter;

	static int lifetimeIAPvalue;
	static int storedcontrolmode;
	static int suppressbanners;
	static int tapjoyhasbeenpressed;
	static int ShowHintPopup;
	static int ShowGoldenGridPopup;

	/// <summary>
	/// Prices and rewards are not hard-coded; every one is read from a config key on reset, so
	/// changing a value means changing the config, not this file.
	/// </summary>
	static int costperreveal;
	static int costperbin;
	static int costpertrophy;
	static int costpertimedchallenge;
	static int CostPerQuest;
	static int GiftCoins;
	static int RewardForTrophyWord;
	static int RewardForFindingWord;
	static int MaxRegenTokens;
	static int LastTokenReward;
	public static int OldTokensBeforeReward = 0;
	
	/// <summary>
	/// Ten regeneration intervals, each filled from the config key with the matching number
	/// (TimeToNewToken1 to TimeToNewToken10).
	/// </summary>
	static int TimeToNewToken1;
	static int TimeToNewToken2;
	static int TimeToNewToken3;
	static int TimeToNewToken4;
	static int TimeToNewToken5;
	static int TimeToNewToken6;
	static int TimeToNewToken7;
	static int TimeToNewToken8;
	static int TimeToNewToken9;
	static int TimeToNewToken10;

	static int lastCoinsReward;
	/// <summary>
	/// The only float in this group; the other reward bookkeeping fields are integers.
	/// </summary>
	static float lastCoinsRewardshowtime;
	static int coinsshowing;

	static int TapjoyOn;

	
	/// <summary>
	/// Per-network priority values for rewarded ads, each read from a config key of the same name
	/// on reset.
	/// </summary>
	static int UnityRewardedAdsPriority;
	static int VungleRewardedAdsPriority;
	static int FlurryRewardedAdsPriority;
	static int TapjoyRewardedAdsPriority;
	static int ChartboostRewardedAdsPriority;
	static int AdMobRewardedAdsPriority;
	static int FacebookRewardedAdsPriority;
	static int IronSourceRewardedAdsPriority;
	static int ChartBoostOnBootup;
	static int VungleGender;
	static int VungleAge;
	static int RewardScreenRewardTokens;

	static int FacebookInterstitialAllowed;
	static int InMobiRewardedAdsPriority;
	static int AppLovinRewardedAdsPriority;

	/// <summary>
	/// Per-network interstitial switches, each loaded from a config key of the same name.
	/// </summary>
	static int ChartboostInterstitialOn;
	static int AmazonInterstitialOn;
	static int FacebookInterstitialOn;
	static int InMobiInterstitialOn;
	static int AppLovinInterstitialOn;
	static int TapjoyInterstitialOn;
	static int AdMobInterstitialOn;
	static int IronSourceInterstitialOn;

	public static int ShowLockedAfterDarkAfterXPuzzlesComplete;
	public static int ShowAndUnlockAfterDarkAfterXPuzzlesComplete;

	/// <summary>
	/// Allocated fresh on every reset with 18 entries, one per gacha section, matching the 18
	/// entries of GachaSectionsBeaten.
	/// </summary>
	public static int[] gachaprices;
	public static int numpuzzlesopenthissession=0;
	public static int numpuzzlesbeatenthissession=0;
	static int allowwatchadtounlockpuzzlefeature;
	static int allowpurchasepacks;
	public static int ratethisapptimer;
	public static int salepromotiontimer;
	public static int salepromotionthreshold;
	/// <summary>
	/// Both sale flags are cleared on reset; nothing in this method turns them on.
	/// </summary>
	public static bool CoinsOnSale;
	public static bool TokensOnSale;

	/// <summary>
	/// Four special offers share one layout of availability, threshold, duration, spacing,
	/// puzzle-count and extra fields, all filled from config keys of the same name.
	/// </summary>
	public static int SpecialOffer1Available;
	public static int SpecialOffer1LowCoinsThreshold;
	public static int SpecialOffer1TimeOnOffer;
	public static int SpecialOffer1DaysBetween;
	public static int SpecialOffer1CompletedPuzzles;
	public static int SpecialOffer1Extra;
	public static int SpecialOffer2Available;
	public static int SpecialOffer2LowCoinsThreshold;
	public static int SpecialOffer2TimeSinceLastPurchase;
	public static int SpecialOffer2TimeOnOffer;
	public static int SpecialOffer2DaysBetween;
	public static int SpecialOffer2CompletedPuzzles;
	public static int SpecialOffer2Extra;
	public static int SpecialOffer3Available;
	public static int SpecialOffer3LowTokensThreshold;
	public static int SpecialOffer3TimeOnOffer;
	public static int SpecialOffer3DaysBetween;
	public static int SpecialOffer3CompletedPuzzles;
	public static int SpecialOffer3Extra;
	public static int SpecialOffer4Available;
	public static int SpecialOffer4LowCoinsThreshold;
	public static int SpecialOffer4TimeSinceLastPurchase;
	public static int SpecialOffer4TimeOnOffer;
	public static int SpecialOffer4DaysBetween;
	public static int SpecialOffer4CompletedPuzzles;
	public static int SpecialOffer4Extra;

	/// <summary>
	/// Not touched by InitialisePlayerProgress, so it keeps whatever value it already had across a
	/// reset.
	/// </summary>
	public static int SaleEndDate;

	public static int LastQuestBeaten;
	public static int LastAchievementWon;
	public static int LastSectionUnlocked;
	/// <summary>
	/// Set only by ForcePrefsSave in this code; it starts false.
	/// </summary>
	static bool forceprefssave=false;

	public static int whichgridtosave=1;

	public static int lastPurchasedIAPTier=0;

	public static int ABTestNumber;

	/// <summary>
	/// Each flag is a distinct power of two, so flags combine with OR and can be tested with AND
	/// without clashing.
	/// </summary>
	public const int NOSAVENEEDED = 0;
	public const int SAVESETTINGS = 1;
	public const int SAVE_ACHIEVEMENTS = 2;
	public const int SAVE_QUESTS = 4;
	public const int SAVE_TROPHIES = 8;
	public const int SAVE_LOCKED = 16;
	public const int SAVE_MAINTIME = 32;
	public const int SAVE_JUSTONEPUZZLE = 64;
	public const int SAVE_GACHA = 128;
	/// <summary>
	/// 65535 sets all sixteen low bits, which covers every flag above (1 to 128) plus spare bits,
	/// so it marks every section as needing a save.
	/// </summary>
	public const int SAVEEVERYTHING = 65535;


	/// <summary>
	/// Restores every progress field to its new-game value. Grid.comp, FrontEnd.comp, Example.comp
	/// and all the status and board arrays must already exist, because this method writes through
	/// them without checks.
	/// </summary>
	public static void InitialisePlayerProgress()
	{
		showngdpr = 0;
		// Timers and thresholds come from config so they can change without a code edit;
		// salepromotiontimer itself restarts at 0.
		ratethisapptimer = Supersonic.ConfigHandler.GetInt("timeTillFirstRateThisAppPopUp");
		salepromotiontimer = 0;
		salepromotionthreshold = Supersonic.ConfigHandler.GetInt("SectionsCompleteBeforePromotingSale");
		
		// Per-session counters are cleared along with the saved state, so a reset also restarts
		// the session statistics.
		numpuzzlesopenthissession=0;
		numpuzzlesbeatenthissession=0;

		EverythingOpen = 0;
		NoMoreRateThisApp = 0;
		NoMoreRateThisAppv1point4 = 0;
		NoMoreRateThisAppv1point6 = 0;
		NoMoreRateThisAppv2point1 = 0;
		// The rate-this-app flags are cleared and the section count before the prompt is set to 3.
		howmanysectionsbeforeratethisapp = 3;
		CoinDoubler = 0;
		NoAdverts = 0;
		AskedAboutNotifications = 0;
		LastPlayDate = 0;
		TodaysDayNum = 0;
		// 500 on the 0 to 1000 scale becomes 0.5 after the division below.
		MusicVol = 500;
		SFXVol = 500;
		
		// Pushes the defaults straight into the live audio settings so the change is heard at
		// once, not only after a reload.
		Example.comp.musicVolume = MusicVol / 1000f;
		Example.comp.sfxVolume=SFXVol/1000f;

		// Each loop clears one array up to its capacity constant.
		for (int success = 0; success < MAXACHIEVEMENTS; success++)
			AchievementsWon[success] = 0;

		for (int success = 0; success < MAXQUESTS; success++)
			HasPlayerBeatenQuests[success] = 0;
		

		for (int success = 0; success < MAXTROPHIES; success++)
			DoesPlayerOwnTrophies[success] = 0;

		LastTrophyFound = -1;

		NumberOfSquaresSolved = 0;

		GachaPuzzleStatus = 0;
	    
		for (int success = 0; success < MAXMINIPUZZLES; success++)
			MiniPuzzleStatus[success] = 0;

		for (int success = 0; success < MAXSUMMERPUZZLES; success++)
			SummerPuzzleStatus[success] = 0;

		for (int success = 0; success < MAXWINTERPUZZLES; success++)
			WinterPuzzleStatus[success] = 0;

		// The After Dark status array is cleared up to MAXMINIPUZZLES (400), the same bound as the
		// mini-puzzle array, not a separate constant.
		for (int success = 0; success < MAXMINIPUZZLES; success++)
			AfterDarkPuzzleStatus[success] = 0;

		for (int success = 0; success < MAXPETSTOREPUZZLES; success++)
			PetStorePuzzleStatus[success] = 0;

		for (int success = 0; success < MAXRESTAURANTPUZZLES; success++)
			RestaurantPuzzleStatus[success] = 0;

		for (int success = 0; success < MAXHOMESWEETHOMEPUZZLES; success++)
			HomeSweetHomePuzzleStatus[success] = 0;

		for (int success = 0; success < MAXWILDANIMALSPUZZLES; success++)
			WildAnimalsPuzzleStatus[success] = 0;

		for (int success = 0; success < MAXTHEMEPARKPUZZLES; success++)
			ThemeParkPuzzleStatus[success] = 0;

		for (int success = 0; success < MAXONTHEBEACHPUZZLES; success++)
			OnTheBeachPuzzleStatus[success] = 0;
		
		for (int success = 0; success < MAXNEWYORKPUZZLES; success++)
			NewYorkPuzzleStatus [success] = 0;

		for (int success = 0; success < MAXPARISPUZZLES; success++)
			ParisPuzzleStatus [success] = 0;

		RestaurantBought = 0;
		HomeSweetHomeBought = 0;
		WildAnimalsBought = 0;
		ThemeParkBought = 0;
		OnTheBeachBought = 0;
		NewYorkBought=0;
		ParisBought=0;

		LastThemedPuzzleCompleted = -1;

		// Each paused-board buffer holds 225 chars per puzzle slot: 400 × 225 = 90000 here, 64 ×
		// 225 = 14400 for the summer and winter packs, 100 × 225 = 22500 for the hundred-puzzle
		// packs and 225 × 225 = 50625 for New York and Paris.
		for (int success=0; success<90000; success++)
			PausedPuzzleLockedOnBoard[success] = (char)0;

		for (int success=0; success<14400; success++)
			SummerPausedPuzzleLockedOnBoard[success] = (char)0;
			
		for (int success=0; success<14400; success++)
			WinterPausedPuzzleLockedOnBoard[success] = (char)0;

		for (int success=0; success<90000; success++)
			AfterDarkPausedPuzzleLockedOnBoard[success] = (char)0;

		for (int success=0; success<22500; success++)
			PetStorePausedPuzzleLockedOnBoard[success] = (char)0;

		for (int success=0; success<22500; success++)
			RestaurantPausedPuzzleLockedOnBoard[success] = (char)0;

		for (int success=0; success<22500; success++)
			HomeSweetHomePausedPuzzleLockedOnBoard[success] = (char)0;

		for (int success=0; success<22500; success++)
			WildAnimalsPausedPuzzleLockedOnBoard[success] = (char)0;

		for (int success=0; success<22500; success++)
			ThemeParkPausedPuzzleLockedOnBoard[success] = (char)0;
			
		for (int success=0; success<22500; success++)
			OnTheBeachPausedPuzzleLockedOnBoard[success] = (char)0;

		for (int success=0; success<50625; success++)
			NewYorkPausedPuzzleLockedOnBoard [success] = (char)0;

		for (int success=0; success<50625; success++)
			ParisPausedPuzzleLockedOnBoard [success] = (char)0;

		// The gacha buffer holds a single board of 225 cells, not one per puzzle.
		for (int success=0; success<225; success++)
			PausedGachaPuzzleLockedOnBoard [success] = (char)0;

		// Cleared so a new game starts with no main-puzzle time recorded.
		PuzzleTime = 0;

		// SetWhichPuzzlesLocked receives only the puzzle index, so the pack is selected by setting
		// FrontEnd.comp.whichpuzzlepack before each loop; the loop order and these assignments
		// must stay paired.
		FrontEnd.comp.whichpuzzlepack = 0;
		for (int success=0; success<MAXMINIPUZZLES; success++)
			MiniPuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		FrontEnd.comp.whichpuzzlepack = 1;
		for (int success=0; success<MAXSUMMERPUZZLES; success++)
			SummerPuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		FrontEnd.comp.whichpuzzlepack = 2;
		for (int success=0; success<MAXWINTERPUZZLES; success++)
			WinterPuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		FrontEnd.comp.whichpuzzlepack = 3;
		for (int success=0; success<MAXMINIPUZZLES; success++)
			AfterDarkPuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		FrontEnd.comp.whichpuzzlepack = 4;
		for (int success=0; success<MAXPETSTOREPUZZLES; success++)
			PetStorePuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		FrontEnd.comp.whichpuzzlepack = 5;
		for (int success=0; success<MAXRESTAURANTPUZZLES; success++)
			RestaurantPuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		// The pack numbers used here are 0 to 5 and 7 to 12; number 6 is not set by this method.
		FrontEnd.comp.whichpuzzlepack = 7;
		for (int success=0; success<MAXHOMESWEETHOMEPUZZLES; success++)
			HomeSweetHomePuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		FrontEnd.comp.whichpuzzlepack = 8;
		for (int success=0; success<MAXWILDANIMALSPUZZLES; success++)
			WildAnimalsPuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		FrontEnd.comp.whichpuzzlepack = 9;
		for (int success=0; success<MAXTHEMEPARKPUZZLES; success++)
			ThemeParkPuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		FrontEnd.comp.whichpuzzlepack = 10;
		for (int success=0; success<MAXONTHEBEACHPUZZLES; success++)
			OnTheBeachPuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		FrontEnd.comp.whichpuzzlepack = 11;
		for (int success=0; success<MAXNEWYORKPUZZLES; success++)
			NewYorkPuzzlesLocked[success] = SetWhichPuzzlesLocked(success);

		FrontEnd.comp.whichpuzzlepack = 12;
		for (int success=0; success<MAXPARISPUZZLES; success++)
			ParisPuzzlesLocked[success] = SetWhichPuzzlesLocked(success);
		
		// 50 × 4 × 3 = 600 gacha puzzle entries are cleared.
		for (int success=0; success < 50 * 4 * 3; success++)
			GachaPuzzlesBeaten [success] = 0;

		for (int success=0; success < 18; success++)
			GachaSectionsBeaten [success] = 0;
		
		// Sets the front end back to pack 0 after the lock tables are built, so the last pack set
		// in the loops (12) is not left selected.
		FrontEnd.comp.whichpuzzlepack = 0;

		// Setting visualstyle to 1, mapxscroll to 400 and hintson to 1 (further down) are non-zero
		// defaults; most other flags restart at 0.
		givenfreecoinsflag = 0;
		promotedalternatecontrolsflag = 0;
		visualstyle = 1;
		mapxscroll = 400;
		tapjoyhasbeenpressed = 0;
		ShowHintPopup = 0;
		ShowGoldenGridPopup = 0;
		TotalCoinsWon = 0;
		TotalCoinsSpent = 0;
		NumTimesShownDoublerAdvert = 0;
		RewardedTokens = 0;
		suppressbanners = 0;

		shownnowplayafterdark = 0;
		// Each reset draws a fresh random starting value from GetIntRandomRange(1, 4).
		ReplayPuzzleOfferRewardCount = TextDataCreator.GetIntRandomRange(1, 4);
		
		TotalCoinsPurchased = 0;
		DateOfLastCoinsPurchase = -1;
		TotalTokensPurchased = 0;
		DateOfLastTokensPurchase = -1;
		
		// Promotion switches are copied from config keys with the same names.
		promoWBWS = Supersonic.ConfigHandler.GetInt("promoWBWS");
		promoWBSD = Supersonic.ConfigHandler.GetInt("promoWBSD");
		promoWBCW = Supersonic.ConfigHandler.GetInt("promoWBCW");
		promoWBJS = Supersonic.ConfigHandler.GetInt("promoWBJS");
		promoWBMJ = Supersonic.ConfigHandler.GetInt("promoWBMJ");
		promoWBST = Supersonic.ConfigHandler.GetInt("promoWBST");

		SummerPackAvailable = Supersonic.ConfigHandler.GetInt("SummerPackAvailable");
		WinterPackAvailable = Supersonic.ConfigHandler.GetInt("WinterPackAvailable");
		PetStorePackAvailable = Supersonic.ConfigHandler.GetInt("PetStorePackAvailable");
		RestaurantPackAvailable = Supersonic.ConfigHandler.GetInt("RestaurantPackAvailable");
		HomeSweetHomePackAvailable = Supersonic.ConfigHandler.GetInt("HomeSweetHomePackAvailable");
		WildAnimalsPackAvailable = Supersonic.ConfigHandler.GetInt("WildAnimalsPackAvailable");
		ThemeParkPackAvailable = Supersonic.ConfigHandler.GetInt("ThemeParkPackAvailable");
		OnTheBeachPackAvailable = Supersonic.ConfigHandler.GetInt("OnTheBeachPackAvailable");
		ShowLockedAfterDarkAfterXPuzzlesComplete = Supersonic.ConfigHandler.GetInt("ShowLockedAfterDarkAfterXPuzzlesComplete");
		ShowAndUnlockAfterDarkAfterXPuzzlesComplete = Supersonic.ConfigHandler.GetInt("ShowAndUnlockAfterDarkAfterXPuzzlesComplete");

		// Config keys are numbered from 1 while the array is 0-based: index 0 reads "gachaprice1"
		// and index 17 reads "gachaprice18".
		gachaprices=new int[18];
		for (int count=0; count<18; count++)
		{
			string temp="gachaprice"+(count+1);
			gachaprices[count] = Supersonic.ConfigHandler.GetInt(temp);
		}
		allowwatchadtounlockpuzzlefeature=Supersonic.ConfigHandler.GetInt("allowwatchadtounlockpuzzlefeature");
		allowpurchasepacks=Supersonic.ConfigHandler.GetInt("allowpurchasepacks");
		totalRVsWatched=0;
		tapjoytokensawarded=0;
		totaldaysplayed=0;

		// TokenTime and TimeToNewToken1 both read "TimeToNewToken1", so they start equal.
		TokenTime=Supersonic.ConfigHandler.GetInt("TimeToNewToken1");
		// Coin and token balances are replaced outright by their config values, discarding any
		// previous balance.
		Coins=Supersonic.ConfigHandler.GetInt("InitialCoins");
		Tokens=Supersonic.ConfigHandler.GetInt("InitialTokens");
		// Matching OldTokensBeforeReward to the new balance leaves no difference between them
		// right after a reset.
		OldTokensBeforeReward=Tokens;
		RewardedTokens=Supersonic.ConfigHandler.GetInt("RewardedTokens");
		costperreveal=Supersonic.ConfigHandler.GetInt("CostPerReveal");
		costperbin=Supersonic.ConfigHandler.GetInt("CostPerBin"); 
		costpertrophy=Supersonic.ConfigHandler.GetInt("CostPerTrophy"); 
		costpertimedchallenge=Supersonic.ConfigHandler.GetInt("CostPerTimedChallenge"); 
		CostPerQuest=Supersonic.ConfigHandler.GetInt("CostPerQuest"); 
		GiftCoins=Supersonic.ConfigHandler.GetInt("GiftCoins");
		RewardForTrophyWord=Supersonic.ConfigHandler.GetInt("RewardForTrophyWord");
		RewardForFindingWord=Supersonic.ConfigHandler.GetInt("RewardForFindingWord");
		MaxRegenTokens=Supersonic.ConfigHandler.GetInt("MaxRegenTokens");
		TapjoyOn=Supersonic.ConfigHandler.GetInt("TapjoyOn");
		
		// Rewarded-ad priorities are read one key per network; the numbers are stored as given,
		// with no range check here.
		UnityRewardedAdsPriority=Supersonic.ConfigHandler.GetInt("UnityRewardedAdsPriority");
		VungleRewardedAdsPriority=Supersonic.ConfigHandler.GetInt("VungleRewardedAdsPriority");
		FlurryRewardedAdsPriority=Supersonic.ConfigHandler.GetInt("FlurryRewardedAdsPriority");
		TapjoyRewardedAdsPriority=Supersonic.ConfigHandler.GetInt("TapjoyRewardedAdsPriority");
		ChartboostRewardedAdsPriority=Supersonic.ConfigHandler.GetInt("ChartboostRewardedAdsPriority");
		AdMobRewardedAdsPriority=Supersonic.ConfigHandler.GetInt("AdMobRewardedAdsPriority");
		FacebookRewardedAdsPriority=Supersonic.ConfigHandler.GetInt("FacebookRewardedAdsPriority");
		IronSourceRewardedAdsPriority=Supersonic.ConfigHandler.GetInt("IronSourceRewardedAdsPriority");
		
		ChartBoostOnBootup=Supersonic.ConfigHandler.GetInt("ChartBoostOnBootup");
		VungleGender=Supersonic.ConfigHandler.GetInt("VungleGender");
		VungleAge=Supersonic.ConfigHandler.GetInt("VungleAge");
		RewardScreenRewardTokens=Supersonic.ConfigHandler.GetInt("RewardScreenRewardTokens");

		FacebookInterstitialAllowed=Supersonic.ConfigHandler.GetInt("FacebookInterstitialAllowed");
		InMobiRewardedAdsPriority=Supersonic.ConfigHandler.GetInt("InMobiRewardedAdsPriority");
		AppLovinRewardedAdsPriority=Supersonic.ConfigHandler.GetInt("AppLovinRewardedAdsPriority");

		ChartboostInterstitialOn=Supersonic.ConfigHandler.GetInt("ChartboostInterstitialOn");
		AmazonInterstitialOn=Supersonic.ConfigHandler.GetInt("AmazonInterstitialOn");
		FacebookInterstitialOn=Supersonic.ConfigHandler.GetInt("FacebookInterstitialOn");
		InMobiInterstitialOn=Supersonic.ConfigHandler.GetInt("InMobiInterstitialOn");
		AppLovinInterstitialOn=Supersonic.ConfigHandler.GetInt("AppLovinInterstitialOn");
		TapjoyInterstitialOn=Supersonic.ConfigHandler.GetInt("TapjoyInterstitialOn");
		AdMobInterstitialOn=Supersonic.ConfigHandler.GetInt("AdMobInterstitialOn");
		IronSourceInterstitialOn=Supersonic.ConfigHandler.GetInt("IronSourceInterstitialOn");
		
		
		// The ten intervals are reloaded on every reset, so a config change takes effect after the
		// next reset.
		TimeToNewToken1=Supersonic.ConfigHandler.GetInt("TimeToNewToken1");
		TimeToNewToken2=Supersonic.ConfigHandler.GetInt("TimeToNewToken2");
		TimeToNewToken3=Supersonic.ConfigHandler.GetInt("TimeToNewToken3");
		TimeToNewToken4=Supersonic.ConfigHandler.GetInt("TimeToNewToken4");
		TimeToNewToken5=Supersonic.ConfigHandler.GetInt("TimeToNewToken5");
		TimeToNewToken6=Supersonic.ConfigHandler.GetInt("TimeToNewToken6");
		TimeToNewToken7=Supersonic.ConfigHandler.GetInt("TimeToNewToken7");
		TimeToNewToken8=Supersonic.ConfigHandler.GetInt("TimeToNewToken8");
		TimeToNewToken9=Supersonic.ConfigHandler.GetInt("TimeToNewToken9");
		TimeToNewToken10=Supersonic.ConfigHandler.GetInt("TimeToNewToken10");
		
		CoinsOnSale=false;
		TokensOnSale=false;
		CoinsOnSpecialOffer=0;
		TokensOnSpecialOffer=0;
		CoinsExtraPercentage=0;
		TokensExtraPercentage=0;
		// -1 marks each special offer as never offered, the same convention used for the purchase
		// dates.
		SpecialOffer1LastDateOffered=-1;
		SpecialOffer2LastDateOffered=-1;
		SpecialOffer3LastDateOffered=-1;
		SpecialOffer4LastDateOffered=-1;
	
		// The A/B test number comes from config on reset.
		ABTestNumber=Supersonic.ConfigHandler.GetInt("ABTestNumber");

		// All four offer settings are loaded from config in one block; offers 2 and 4 also read a
		// time-since-last-purchase value, while offer 3 reads a token threshold instead of a coin
		// threshold.
		SpecialOffer1Available=Supersonic.ConfigHandler.GetInt("SpecialOffer1Available");
		SpecialOffer1LowCoinsThreshold=Supersonic.ConfigHandler.GetInt("SpecialOffer1LowCoinsThreshold");
		SpecialOffer1TimeOnOffer=Supersonic.ConfigHandler.GetInt("SpecialOffer1TimeOnOffer");
		SpecialOffer1DaysBetween=Supersonic.ConfigHandler.GetInt("SpecialOffer1DaysBetween");
		SpecialOffer1CompletedPuzzles=Supersonic.ConfigHandler.GetInt("SpecialOffer1CompletedPuzzles");
		SpecialOffer1Extra=Supersonic.ConfigHandler.GetInt("SpecialOffer1Extra");
		SpecialOffer2Available=Supersonic.ConfigHandler.GetInt("SpecialOffer2Available");
		SpecialOffer2LowCoinsThreshold=Supersonic.ConfigHandler.GetInt("SpecialOffer2LowCoinsThreshold");
		SpecialOffer2TimeSinceLastPurchase=Supersonic.ConfigHandler.GetInt("SpecialOffer2TimeSinceLastPurchase");
		SpecialOffer2TimeOnOffer=Supersonic.ConfigHandler.GetInt("SpecialOffer2TimeOnOffer");
		SpecialOffer2DaysBetween=Supersonic.ConfigHandler.GetInt("SpecialOffer2DaysBetween");
		SpecialOffer2CompletedPuzzles=Supersonic.ConfigHandler.GetInt("SpecialOffer2CompletedPuzzles");
		SpecialOffer2Extra=Supersonic.ConfigHandler.GetInt("SpecialOffer2Extra");
		SpecialOffer3Available=Supersonic.ConfigHandler.GetInt("SpecialOffer3Available");
		SpecialOffer3LowTokensThreshold=Supersonic.ConfigHandler.GetInt("SpecialOffer3LowTokensThreshold");
		SpecialOffer3TimeOnOffer=Supersonic.ConfigHandler.GetInt("SpecialOffer3TimeOnOffer");
		SpecialOffer3DaysBetween=Supersonic.ConfigHandler.GetInt("SpecialOffer3DaysBetween");
		SpecialOffer3CompletedPuzzles=Supersonic.ConfigHandler.GetInt("SpecialOffer3CompletedPuzzles");
		SpecialOffer3Extra=Supersonic.ConfigHandler.GetInt("SpecialOffer3Extra");
		SpecialOffer4Available=Supersonic.ConfigHandler.GetInt("SpecialOffer4Available");
		SpecialOffer4LowCoinsThreshold=Supersonic.ConfigHandler.GetInt("SpecialOffer4LowCoinsThreshold");
		SpecialOffer4TimeSinceLastPurchase=Supersonic.ConfigHandler.GetInt("SpecialOffer4TimeSinceLastPurchase");
		SpecialOffer4TimeOnOffer=Supersonic.ConfigHandler.GetInt("SpecialOffer4TimeOnOffer");
		SpecialOffer4DaysBetween=Supersonic.ConfigHandler.GetInt("SpecialOffer4DaysBetween");
		SpecialOffer4CompletedPuzzles=Supersonic.ConfigHandler.GetInt("SpecialOffer4CompletedPuzzles");
		SpecialOffer4Extra=Supersonic.ConfigHandler.GetInt("SpecialOffer4Extra");

		// The daily allowances for ad-watch rewards start at their configured maximum.
		NumFreeTokensLeftForWatchingAds=Supersonic.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeTokenPerDay");
		NumFreeCoinsLeftForWatchingAds=Supersonic.ConfigHandler.GetInt("MaxWatchableAdvertsForFreeCoinsPerDay");

		// This reads the key whose name ends in "Android" and takes no account of the running
		// platform.
		AdvertsNeededToGetAToken=Supersonic.ConfigHandler.GetInt("AdvertsNeededToGetATokenAndroid");

		// Counters for ads watched, video start point, social posts and the last reward amount
		// restart at 0.
		AdvertsWatchedCount=0;
		VideoAdvertStartPoint=0;
		NumFacebookPosts=0;
		NumTwitterTweets=0;
		LastTapjoyAmount=0;

		// Uses local time from DateTime.Now.
		DateTime date = DateTime.Now;
		// Packs the date into one int as 365 × year plus day of year. The value is used as an
		// ordering key, not an exact count of days.
		DateFirstPlayed=365 * date.Year + date.DayOfYear;
		
		// Tutorial-touch flags are cleared so the first-use prompts they track can run again.
		touchedhintorgoldengrid=0;
		touchedpausebutton=0;
		touchedprogressbutton=0;
		touchedtimebutton=0;
		hintson=1;
		likedonfacebook=0;
		followedontwitter=0;

		// Lifetime IAP value restarts at 0 on reset, along with the last purchased tier below.
		lifetimeIAPvalue=0;
		storedcontrolmode=0;
		// Copies the stored control mode (now 0) into the live grid and zeroes the current and
		// previous cursor positions, so the grid cannot keep a cursor from before the reset.
		Grid.comp.controlmode = storedcontrolmode;
		Grid.comp.controlmode1subcontrol = 0;
		Grid.comp.cursorX = 0;
		Grid.comp.cursorY = 0;
		Grid.comp.cursorX2 = 0;
		Grid.comp.cursorY2 = 0;
		Grid.comp.oldcontrolmode1subcontrol = 0;
		Grid.comp.oldcursorX = 0;
		Grid.comp.oldcursorY = 0;
		Grid.comp.oldcursorX2 = 0;
		Grid.comp.oldcursorY2 = 0;

		lastPurchasedIAPTier=0;
	}


	/// <summary>
	/// Overwrites the mask instead of ORing into it; since every bit becomes set, any earlier flags
	/// are still included.
	/// </summary>
	public static void SetToSaveEverything()
	{
		NeedtoSave = SAVEEVERYTHING;
	}

	/// <summary>
	/// Sets the force flag and ORs in SAVESETTINGS, keeping any save bits already pending rather
	/// than replacing them.
	/// </summary>
	public static void ForcePrefsSave()
	{
		forceprefssave = true;
		NeedtoSave = NeedtoSave | SAVESETTINGS;
	}

}
