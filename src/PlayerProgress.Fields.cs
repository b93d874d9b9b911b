/*
 * Holds the shared static state of the partial PlayerProgress class: key strings for stored
 * settings and counters, lock and status arrays for each puzzle pack, character buffers for paused
 * boards, and a setter that records the Paris purchase. All members are static, so every caller in
 * the program sees one copy. Arrays are created and zero-filled when the type first loads, so
 * every status, lock and board cell starts at 0 or '\0' until other code fills them. The one
 * method writes a value and then marks a settings save as pending; it does not write anything
 * itself.
 */
using System.Security.Cryptography; 
using System.Net.Sockets;

using UnityEngine;
using UnityEngine.Networking;
using System.Runtime.Serialization.Formatters.Binary;


public partial class PlayerProgress
{
    /// <summary>
    /// Both flags are public and mutable, start false on every type load and, unlike most fields
    /// below, have no key string beside them here.
    /// </summary>
    public static bool regeneratedtokensmaybeallowvideo = false;
    public static bool JustBeatTutorial = false;

    /// <summary>
    /// Public and writable, so any code that changes these starting values changes them for every
    /// later reader in the same run.
    /// </summary>
    public static int firstpuzzleX = 9, firstpuzzleY = 7;
    /// <summary>
    /// A plain count with no key string; it is a compiled-in setting and is not read back from
    /// stored data in this part.
    /// </summary>
    public static int howmanysectionsbeforeratethisapp = 3;

    /// <summary>
    /// Fixed capacities: valid indexes are 0 to length minus 1, so 20 achievements use slots 0 to
    /// 19 and an index of 20 throws IndexOutOfRangeException rather than growing the array.
    /// </summary>
    static int[] AchievementsWon = new int[20];//max number
    static int[] HasPlayerBeatenQuests = new int[100];//max number
    static int[] DoesPlayerOwnTrophies = new int[50];//max number

    //keep below as is for back compatibility changing any of those would be like adding another puzzle type
    static string EverythingOpen_PrefKey = "EverythingOpen";
    /// <summary>
    /// Only the key text is matched when a value is looked up, not the field name, so renaming a
    /// field is harmless but editing its string loses access to anything saved under the old text.
    /// </summary>
    static string promotedalternatecontrolsflag_PrefsKey = "promotedalternatecontrolsflag";
    static string givenfreecoinsflag_PrefsKey = "givenfreecoinsflag";
    static string visualstyle_PrefsKey = "visualstyle";
    static string mapxscroll_PrefsKey = "mapxscroll";
    static string shownnowplayafterdark_PrefsKey = "shownnowplayafterdark";
    static string AorB_PrefsKey = "AorB";
    static string showngdpr_PrefsKey = "showngdpr";
    static string ReplayPuzzleOfferRewardCount_PrefsKey = "ReplayPuzzleOfferRewardCount";

    static string PromoOrSocial_PrefsKey = "PromoOrSocial";
    static string showbackgroundpic_PrefsKey = "showbackgroundpic";

    /// <summary>
    /// Coin and token totals each get their own key, so a balance and its lifetime spent, won and
    /// purchased figures are held apart and can be read independently.
    /// </summary>
    static string Coins_PrefsKey = "Coins";
    static string TotalCoinsSpent_PrefsKey = "TotalCoinsSpent";
    static string NumTimesShownDoublerAdvert_PrefsKey = "NumTimesShownDoublerAdvert";
    static string TotalCoinsWon_PrefsKey = "TotalCoinsWon";
    static string Tokens_PrefsKey = "Tokens";
    static string RewardedTokens_PrefsKey = "RewardedTokens";
    static string NumberOfSquaresSolved_PrefsKey = "NumberOfSquaresSolved";
    static string TotalCoinsPurchased_PrefsKey = "TotalCoinsPurchased";
    static string DateOfLastCoinsPurchase_PrefsKey = "DateOfLastCoinsPurchase";
    static string TotalTokensPurchased_PrefsKey = "TotalTokensPurchased";
    static string DateOfLastTokensPurchase_PrefsKey = "DateOfLastTokensPurchase";

    /// <summary>
    /// Shares its base name with the AchievementsWon array above; whatever code stores the array
    /// must use this key for it.
    /// </summary>
    static string AchievementsWon_PrefsKey = "AchievementsWon";

    static string TotalRVsWatched_PrefsKey = "TotalRVsWatched";
    static string Tapjoytokensawarded_PrefsKey = "Tapjoytokensawarded";
    static string Totaldaysplayed_PrefsKey = "Totaldaysplayed";

    static string CoinDoubler_PrefsKey = "CoinDoubler";
    static string NoAdverts_PrefsKey = "NoAdverts";
    static string AskedAboutNotifications_PrefsKey = "AskedAboutNotifications";
    static string timestamp_PrefsKey = "timestamp";
    static string TodaysDayNum_PrefsKey = "TodaysDayNum";
    static string LastPlayDate_PrefsKey = "LastPlayDate";


    
    static string MusicVol_PrefsKey = "MusicVol";
    static string SFXVol_PrefsKey = "SFXVol";
    static string NoMoreRateThisApp_PrefsKey = "NoMoreRateThisApp";
    /// <summary>
    /// Each versioned key is a separate entry, so a value stored under one of them says nothing
    /// about the others.
    /// </summary>
    static string NoMoreRateThisAppv1point4_PrefsKey = "NoMoreRateThisAppv1point4";
    static string NoMoreRateThisAppv1point6_PrefsKey = "NoMoreRateThisAppv1point6";
    static string NoMoreRateThisAppv2point1_PrefsKey = "NoMoreRateThisAppv2point1";

    static string PuzzleTimes_PrefsKey = "PuzzleTimes";

    static string CoinsOnSpecialOffer_PrefsKey = "CoinsOnSpecialOffer";
    static string TokensOnSpecialOffer_PrefsKey = "TokensOnSpecialOffer";
    static string CoinsExtraPercentage_PrefsKey = "CoinsExtraPercentage";
    static string TokensExtraPercentage_PrefsKey = "TokensExtraPercentage";
    static string SpecialOffer1LastDateOffered_PrefsKey = "SpecialOffer1LastDateOffered";
    static string SpecialOffer2LastDateOffered_PrefsKey = "SpecialOffer2LastDateOffered";
    static string SpecialOffer3LastDateOffered_PrefsKey = "SpecialOffer3LastDateOffered";
    static string SpecialOffer4LastDateOffered_PrefsKey = "SpecialOffer4LastDateOffered";
    static string SpecialOfferTimeStamp_PrefsKey = "SpecialOfferTimeStamp";

    static string TokenTime_PrefsKey = "TokenTime";

    static string NumFreeTokensLeftForWatchingAds_PrefsKey = "NumFreeTokensLeftForWatchingAds";
    /// <summary>
    /// The stored text differs from the field name, so searching for the field name will not find
    /// the saved entry; the text must stay exactly as written.
    /// </summary>
    static string NumFreeCoinsLeftForWatchingAds_PrefsKey = "NumFreeConssLeftForWatchingAds";

    static string AdvertsWatchedCount_PrefsKey = "AdvertsWatchedCount";

    static string VideoAdvertStartPoint_PrefsKey = "VideoAdvertStartPoint";


    static string NumFacebookPosts_PrefsKey = "NumFacebookPosts";

    static string NumTwitterTweets_PrefsKey = "NumTwitterTweets";

    static string LastTapjoyAmount_PrefsKey = "LastTapjoyAmount";

    static string DateFirstPlayed_PrefsKey = "DateFirstPlayed";


    /// <summary>
    /// One key per pack for grid state; later packs use shorter key texts such as "nygbw", which
    /// must not be lengthened to match the older pattern.
    /// </summary>
    static string gridbitwise_PrefKey = "gridbitwise";
    static string summergridbitwise_PrefKey = "summergridbitwise";
    static string wintergridbitwise_PrefKey = "wintergridbitwise";
    static string afterdarkgridbitwise_PrefKey = "afterdarkgridbitwise";
    static string petstoregridbitwise_PrefKey = "petstoregridbitwise";
    static string restaurantgridbitwise_PrefKey = "restaurantgridbitwise";
    static string homesweethomegridbitwise_PrefKey = "homesweethomegridbitwise";
    static string wildanimalsgridbitwise_PrefKey = "wildanimalsgridbitwise";
    static string themeparkgridbitwise_PrefKey = "themeparkgridbitwise";
    static string onthebeachgridbitwise_PrefKey = "onthebeachgridbitwise";
    static string newyorkgridbitwise_PrefKey = "nygbw";
    static string parisgridbitwise_PrefKey = "prgbw";
    

    static string gachagridbitwise_PrefKey = "gachagridbitwise";




    /// <summary>
    /// Key strings for the quest and trophy arrays declared near the top; each array keeps its
    /// fixed length of 100 and 50.
    /// </summary>
    static string HasPlayerBeatenQuests_PrefsKey= "HasPlayerBeatenQuests";
    static string DoesPlayerOwnTrophies_PrefsKey= "DoesPlayerOwnTrophies";

    static string GachaPuzzleStatus_PrefsKey = "GachaPuzzleStatus";
    static string GachaWhichPuzzlePack_PrefsKey = "GachaWhichPuzzlePack";
    static string GachaWhichPuzzle_PrefsKey = "GachaWhichPuzzle";
    static string GachaYscroll_PrefsKey = "GachaYscroll";
    static string GachaWhichButtonTouchNum_PrefsKey = "GachaWhichButtonTouchNum";
    static string GachaCardNum_PrefsKey = "GachaCardNum";

    static string MiniPuzzlesLocked_PrefsKey= "MiniPuzzlesLocked";
    /// <summary>
    /// Each pack pairs a private locked array with a public status array of the same length: 400
    /// here, 64 for Summer and Winter, 100 for the mid packs and 225 for New York and Paris.
    /// </summary>
    static int[] MiniPuzzlesLocked = new int[400];
    /// <summary>
    /// Status arrays are public so other code can update an entry in place, for example adding to a
    /// count when a puzzle is beaten, without going through a setter.
    /// </summary>
    public static int[] MiniPuzzleStatus = new int[400];//Need to make it a static so can easily increment it for activesawing number when they beat a puzzle.,
    static string MiniPuzzleStatus_PrefsKey = "MiniPuzzleStatus";
    static string SummerPuzzlesLocked_PrefsKey = "SummerPuzzlesLocked";
    static int[] SummerPuzzlesLocked = new int[64];
    public static int[] SummerPuzzleStatus = new int[64];
    static string SummerPuzzleStatus_PrefsKey = "SummerPuzzleStatus";
    static string WinterPuzzlesLocked_PrefsKey = "WinterPuzzlesLocked";
    static int[] WinterPuzzlesLocked = new int[64];
    public static int[] WinterPuzzleStatus = new int[64];
    static string WinterPuzzleStatus_PrefsKey = "WinterPuzzleStatus";
    static string AfterDarkPuzzlesLocked_PrefsKey = "AfterDarkPuzzlesLocked";
    /// <summary>
    /// After Dark matches the Mini pack at 400 entries, the largest per-pack capacity in this part.
    /// </summary>
    static int[] AfterDarkPuzzlesLocked = new int[400];
    public static int[] AfterDarkPuzzleStatus = new int[400];//Need to make it a static so can easily increment it for activesawing number when they beat a puzzle.,
    static string AfterDarkPuzzleStatus_PrefsKey = "AfterDarkPuzzleStatus";
    static string PetStorePuzzlesLocked_PrefsKey = "PetStorePuzzlesLocked";
    static int[] PetStorePuzzlesLocked = new int[100];
    public static int[] PetStorePuzzleStatus = new int[100];
    static string PetStorePuzzleStatus_PrefsKey = "PetStorePuzzleStatus";
    static string RestaurantPuzzlesLocked_PrefsKey = "RestaurantPuzzlesLocked";
    static int[] RestaurantPuzzlesLocked = new int[100];
    public static int[] RestaurantPuzzleStatus = new int[100];
    static string RestaurantPuzzleStatus_PrefsKey = "RestaurantPuzzleStatus";
    static string HomeSweetHomePuzzlesLocked_PrefsKey = "HomeSweetHomePuzzlesLocked";
    static int[] HomeSweetHomePuzzlesLocked = new int[100];
    public static int[] HomeSweetHomePuzzleStatus = new int[100];
    static string HomeSweetHomePuzzleStatus_PrefsKey = "HomeSweetHomePuzzleStatus";
    static string WildAnimalsPuzzlesLocked_PrefsKey = "WildAnimalsPuzzlesLocked";
    static int[] WildAnimalsPuzzlesLocked = new int[100];
    public static int[] WildAnimalsPuzzleStatus = new int[100];
    static string WildAnimalsPuzzleStatus_PrefsKey = "WildAnimalsPuzzleStatus";
    static string ThemeParkPuzzlesLocked_PrefsKey = "ThemeParkPuzzlesLocked";
    static int[] ThemeParkPuzzlesLocked = new int[100];
    public static int[] ThemeParkPuzzleStatus = new int[100];
    static string ThemeParkPuzzleStatus_PrefsKey = "ThemeParkPuzzleStatus";
    static string OnTheBeachPuzzlesLocked_PrefsKey = "OnTheBeachPuzzlesLocked";
    static int[] OnTheBeachPuzzlesLocked = new int[100];
    public static int[] OnTheBeachPuzzleStatus = new int[100];
    static string OnTheBeachPuzzleStatus_PrefsKey = "OnTheBeachPuzzleStatus";
    static string NewYorkPuzzlesLocked_PrefsKey = "NewYorkPuzzlesLocked";
    static int[] NewYorkPuzzlesLocked = new int[225];
    public static int[] NewYorkPuzzleStatus = new int[225];
    static string NewYorkPuzzleStatus_PrefsKey = "NewYorkPuzzleStatus";
    static string ParisPuzzlesLocked_PrefsKey = "ParisPuzzlesLocked";
    static int[] ParisPuzzlesLocked = new int[225];
    public static int[] ParisPuzzleStatus = new int[225];
    static string ParisPuzzleStatus_PrefsKey = "ParisPuzzleStatus";




    static string GachaPuzzlesBeaten_PrefsKey = "GachaPuzzlesBeaten";
    /// <summary>
    /// Capacity 600 for beaten gacha puzzles and 18 for sections; the two lengths are independent
    /// and neither is derived from the other here.
    /// </summary>
    static int[] GachaPuzzlesBeaten = new int[600];
    public static int[] GachaSectionsBeaten = new int[18];

    /// <summary>
    /// Purchase keys use short texts; the Paris key "Parbt" backs the ParisBought value set in
    /// SetParisBought below.
    /// </summary>
    static string RestaurantBought_PrefsKey = "Resbt";
    static string HomeSweetHomeBought_PrefsKey = "HSWbt";
    static string WildAnimalsBought_PrefsKey = "WAbt";
    static string ThemeParkBought_PrefsKey = "TPbt";
    static string OnTheBeachBought_PrefsKey = "OTBbt";
    static string NewYorkBought_PrefsKey = "NYbt";
    static string ParisBought_PrefsKey = "Parbt";

    /// <summary>
    /// Room for 30 grid entries, more than the 13 gridbitwise key strings declared above, so
    /// indexes 13 to 29 have no matching key in this part.
    /// </summary>
    static int[] gridbitwise = new int[30];

    /// <summary>
    /// One char per cell of a square board: 300 by 300 gives 90,000 entries, so a board of that
    /// size or smaller fits and any index of 90,000 or more throws.
    /// </summary>
    public static char[] PausedPuzzleLockedOnBoard = new char[300 * 300];

    public static char[] SummerPausedPuzzleLockedOnBoard = new char[120 * 120];

    public static char[] WinterPausedPuzzleLockedOnBoard = new char[120 * 120];

    public static char[] AfterDarkPausedPuzzleLockedOnBoard = new char[300 * 300];

    /// <summary>
    /// 150 by 150 gives 22,500 cells, larger than the 100-entry status arrays for the same pack;
    /// board cells and puzzle counts are separate measures.
    /// </summary>
    public static char[] PetStorePausedPuzzleLockedOnBoard = new char[150 * 150];//cant remember why not make it same as can be 150 well 150 not 100 not its dimensions in boardsize

    public static char[] RestaurantPausedPuzzleLockedOnBoard = new char[150 * 150];//cant remember why not make it same as can be 150 well 150 not 100 not its dimensions in boardsize

    public static char[] HomeSweetHomePausedPuzzleLockedOnBoard = new char[150 * 150];//cant remember why not make it same as can be 150 well 150 not 100 not its dimensions in boardsize

    public static char[] WildAnimalsPausedPuzzleLockedOnBoard = new char[150 * 150];//cant remember why not make it same as can be 150 well 150 not 100 not its dimensions in boardsize

    public static char[] ThemeParkPausedPuzzleLockedOnBoard = new char[150 * 150];//cant remember why not make it same as can be 150 well 150 not 100 not its dimensions in boardsize

    public static char[] OnTheBeachPausedPuzzleLockedOnBoard = new char[150 * 150];//cant remember why not make it same as can be 150 well 150 not 100 not its dimensions in boardsize

    /// <summary>
    /// 225 by 225 gives 50,625 cells for each of the New York and Paris boards.
    /// </summary>
    public static char[] NewYorkPausedPuzzleLockedOnBoard = new char[225 * 225];

    public static char[] ParisPausedPuzzleLockedOnBoard = new char[225 * 225];

    /// <summary>
    /// The gacha board is the smallest buffer: 15 by 15 gives 225 cells.
    /// </summary>
    public static char[] PausedGachaPuzzleLockedOnBoard = new char[15 * 15];

    /// <summary>
    /// Key strings for one-off flags such as whether a button has been touched or hints are on.
    /// </summary>
    static string touchedhintorgoldengrid_PrefsKey = "touchedhintorgoldengrid";

    static string touchedpausebutton_PrefsKey = "touchedpausebutton";

    static string touchedprogressbutton_PrefsKey = "touchedprogressbutton";

    static string touchedtimebutton_PrefsKey = "touchedtimebutton";

    static string hintson_PrefsKey = "hintson";

    static string likedonfacebook_PrefsKey = "likedonfacebook";

    static string followedontwitter_PrefsKey = "followedontwitter";

    static string lifetimeIAPvalue_PrefsKey = "lifetimeIAPvalue";

    static string storedcontrolmode_PrefsKey = "storedcontrolmode";


    /// <summary>
    /// Records the Paris purchase by setting ParisBought to 1 whatever it held before, so calling
    /// it twice leaves the same result.
    /// </summary>
    public static void SetParisBought()
    {
        ParisBought = 1;
        // The bitwise OR adds the SAVESETTINGS bits to NeedtoSave without clearing bits already
        // set, so a save of another kind already pending is kept alongside this one.
        NeedtoSave |= SAVESETTINGS;

    }



}
