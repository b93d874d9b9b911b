/*
 * Writes the player's in-memory progress into Unity PlayerPrefs as integer keys, one group at a
 * time, and only for the groups whose bits are set in the static NeedtoSave mask. Other code
 * raises bits in NeedtoSave and sets whichgridtosave, then calls SaveProgress. SaveProgress reads
 * that shared state, plus live values taken from Grid.comp, Example.comp and FrontEnd.comp. Arrays
 * are stored as one key per element, named by a base key plus the element index. Puzzle grids are
 * first packed into the shared gridbitwise words by PreparePuzzleBitWise and stored one word per
 * key. After writing, the mask is cleared, and the store is flushed to disk only when
 * forceprefssave is set.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

using Newtonsoft.Json;

public partial class PlayerProgress
{

	/// <summary>
	/// This is the single entry point for persisting progress and takes no arguments, so all its
	/// input comes from static fields and from the comp objects it reads. Each bit of NeedtoSave
	/// selects one block below, and the blocks run in a fixed order, so a call with several bits
	/// set writes all of them in one pass. The work done depends only on which bits are set, not on
	/// how many times they were raised before the call.
	/// </summary>
	public static void SaveProgress ()
	{

		// During the tutorial nothing is saved until the first puzzle is beaten. This returns
		// before NeedtoSave is cleared, so the pending bits survive and are written by the first
		// call after the tutorial ends or the first puzzle is won. The short-circuit && means
		// HasPlayerBeatenFirstPuzzle is only called when doingTutorial is 1. Grid.comp is read on
		// every call, even when nothing is pending, so it must already be set up.
		if ( ( Grid.comp.doingTutorial == 1 ) && ( HasPlayerBeatenFirstPuzzle () == false ) )
		{
			return;
		}
		// With nothing pending this returns without touching PlayerPrefs or forceprefssave. A
		// flush requested with no dirty bits therefore stays requested until a later call that has
		// work to do.
		if (NeedtoSave == 0)
		{
			return ;
		}
		
		// Every key below is built as s followed by the key name, so any code that reads these
		// keys must build them with the same prefix or it will look under different names.
		string s;
		s = "";

		// Bit 1 covers the flat scalar state: currency totals, purchase records, offer dates,
		// social and tutorial touch flags, settings, and which theme packs are bought. Each field
		// goes to its own key. Adding a field here needs a matching key constant and a matching
		// read elsewhere. A renamed key leaves the old stored value unreachable under the new
		// name.
		if ((NeedtoSave & SAVESETTINGS) != 0) 
		{
			PlayerPrefs.SetInt (s + EverythingOpen_PrefKey, EverythingOpen);
			PlayerPrefs.SetInt (s + givenfreecoinsflag_PrefsKey, givenfreecoinsflag);
			PlayerPrefs.SetInt (s + promotedalternatecontrolsflag_PrefsKey, promotedalternatecontrolsflag);
			PlayerPrefs.SetInt (s + visualstyle_PrefsKey, visualstyle);
			PlayerPrefs.SetInt (s + shownnowplayafterdark_PrefsKey, shownnowplayafterdark);
			PlayerPrefs.SetInt (s + AorB_PrefsKey, AorB);
			PlayerPrefs.SetInt (s + showngdpr_PrefsKey, showngdpr);
			PlayerPrefs.SetInt (s + mapxscroll_PrefsKey, mapxscroll);
			PlayerPrefs.SetInt (s + ReplayPuzzleOfferRewardCount_PrefsKey, ReplayPuzzleOfferRewardCount);
			PlayerPrefs.SetInt (s + PromoOrSocial_PrefsKey, PromoOrSocial);
			PlayerPrefs.SetInt (s + showbackgroundpic_PrefsKey, showbackgroundpic);
			PlayerPrefs.SetInt (s + Coins_PrefsKey, Coins);
			PlayerPrefs.SetInt (s + TotalCoinsSpent_PrefsKey, TotalCoinsSpent);
			PlayerPrefs.SetInt (s + NumTimesShownDoublerAdvert_PrefsKey, NumTimesShownDoublerAdvert);
			PlayerPrefs.SetInt (s + TotalCoinsWon_PrefsKey, TotalCoinsWon);
			PlayerPrefs.SetInt (s + Tokens_PrefsKey, Tokens);
			PlayerPrefs.SetInt (s + RewardedTokens_PrefsKey, RewardedTokens);
			PlayerPrefs.SetInt (s + NumberOfSquaresSolved_PrefsKey, NumberOfSquaresSolved);
			PlayerPrefs.SetInt (s + TotalRVsWatched_PrefsKey, totalRVsWatched);
			PlayerPrefs.SetInt (s + Tapjoytokensawarded_PrefsKey, tapjoytokensawarded);
			PlayerPrefs.SetInt (s + Totaldaysplayed_PrefsKey, totaldaysplayed);
			PlayerPrefs.SetInt (s + TotalCoinsPurchased_PrefsKey, TotalCoinsPurchased);
			PlayerPrefs.SetInt (s + DateOfLastCoinsPurchase_PrefsKey, DateOfLastCoinsPurchase);
			PlayerPrefs.SetInt (s + TotalTokensPurchased_PrefsKey, TotalTokensPurchased);
			PlayerPrefs.SetInt (s + DateOfLastTokensPurchase_PrefsKey, DateOfLastTokensPurchase);
			PlayerPrefs.SetInt (s + CoinDoubler_PrefsKey, CoinDoubler);
			PlayerPrefs.SetInt (s + NoAdverts_PrefsKey, NoAdverts);
			PlayerPrefs.SetInt (s + AskedAboutNotifications_PrefsKey, AskedAboutNotifications);
			PlayerPrefs.SetInt (s + TodaysDayNum_PrefsKey, TodaysDayNum);
			PlayerPrefs.SetInt (s + LastPlayDate_PrefsKey, LastPlayDate);
			// Volumes are floats on Example.comp but are stored as ints scaled by 1000 and
			// truncated toward zero, so three decimal places survive: a musicVolume of 0.7537
			// gives 753.7, stored as 753. MusicVol and SFXVol are updated here as well, so after
			// the call those fields hold exactly the saved values.
			MusicVol = (int)(Example.comp.musicVolume * 1000);
			SFXVol = (int)(Example.comp.sfxVolume * 1000);
			PlayerPrefs.SetInt (s + MusicVol_PrefsKey, MusicVol);
			PlayerPrefs.SetInt (s + SFXVol_PrefsKey, SFXVol);
			// The timestamp is refreshed on every save of bit 1. It therefore records when the
			// scalar block was last written, not when any single value in it changed.
			timestamp = GetTimeStamp ();
			PlayerPrefs.SetInt (s + timestamp_PrefsKey, timestamp);
			PlayerPrefs.SetInt (s + NoMoreRateThisApp_PrefsKey, NoMoreRateThisApp);
			PlayerPrefs.SetInt (s + NoMoreRateThisAppv1point4_PrefsKey, NoMoreRateThisAppv1point4);
			PlayerPrefs.SetInt (s + NoMoreRateThisAppv1point6_PrefsKey, NoMoreRateThisAppv1point6);
			PlayerPrefs.SetInt (s + NoMoreRateThisAppv2point1_PrefsKey, NoMoreRateThisAppv2point1);
			PlayerPrefs.SetInt (s + CoinsOnSpecialOffer_PrefsKey, CoinsOnSpecialOffer);
			PlayerPrefs.SetInt (s + TokensOnSpecialOffer_PrefsKey, TokensOnSpecialOffer);
			PlayerPrefs.SetInt (s + CoinsExtraPercentage_PrefsKey, CoinsExtraPercentage);
			PlayerPrefs.SetInt (s + TokensExtraPercentage_PrefsKey, TokensExtraPercentage);
			PlayerPrefs.SetInt (s + SpecialOffer1LastDateOffered_PrefsKey, SpecialOffer1LastDateOffered);
			PlayerPrefs.SetInt (s + SpecialOffer2LastDateOffered_PrefsKey, SpecialOffer2LastDateOffered);
			PlayerPrefs.SetInt (s + SpecialOffer3LastDateOffered_PrefsKey, SpecialOffer3LastDateOffered);
			PlayerPrefs.SetInt (s + SpecialOffer4LastDateOffered_PrefsKey, SpecialOffer4LastDateOffered);
			PlayerPrefs.SetInt (s + SpecialOfferTimeStamp_PrefsKey, SpecialOfferTimeStamp);
			PlayerPrefs.SetInt (s + NumFreeTokensLeftForWatchingAds_PrefsKey, NumFreeTokensLeftForWatchingAds);
			PlayerPrefs.SetInt (s + NumFreeCoinsLeftForWatchingAds_PrefsKey, NumFreeCoinsLeftForWatchingAds);
			PlayerPrefs.SetInt (s + AdvertsWatchedCount_PrefsKey, AdvertsWatchedCount);
			PlayerPrefs.SetInt (s + VideoAdvertStartPoint_PrefsKey, VideoAdvertStartPoint);
			PlayerPrefs.SetInt (s + NumFacebookPosts_PrefsKey, NumFacebookPosts);
			PlayerPrefs.SetInt (s + NumTwitterTweets_PrefsKey, NumTwitterTweets);
			PlayerPrefs.SetInt (s + LastTapjoyAmount_PrefsKey, LastTapjoyAmount);
			PlayerPrefs.SetInt (s + DateFirstPlayed_PrefsKey, DateFirstPlayed);
			PlayerPrefs.SetInt (s + touchedhintorgoldengrid_PrefsKey, touchedhintorgoldengrid);
			PlayerPrefs.SetInt (s + touchedpausebutton_PrefsKey, touchedpausebutton);
			PlayerPrefs.SetInt (s + touchedprogressbutton_PrefsKey, touchedprogressbutton);
			PlayerPrefs.SetInt (s + touchedtimebutton_PrefsKey, touchedtimebutton);
			PlayerPrefs.SetInt (s + hintson_PrefsKey, hintson);
			PlayerPrefs.SetInt (s + likedonfacebook_PrefsKey, likedonfacebook);
			PlayerPrefs.SetInt (s + followedontwitter_PrefsKey, followedontwitter);
			PlayerPrefs.SetInt (s + lifetimeIAPvalue_PrefsKey, lifetimeIAPvalue);
			// The control mode lives on Grid.comp. It is copied into storedcontrolmode first so
			// that the field and the stored key agree, in the same way as the volumes above.
			storedcontrolmode = Grid.comp.controlmode;
			PlayerPrefs.SetInt (s + storedcontrolmode_PrefsKey, storedcontrolmode);
			// The per-pack bought flags sit in the bit 1 block, not with the pack arrays under
			// SAVE_LOCKED. A purchase of a pack is therefore persisted only when bit 1 is raised.
			PlayerPrefs.SetInt (s + RestaurantBought_PrefsKey, RestaurantBought);
			PlayerPrefs.SetInt (s + HomeSweetHomeBought_PrefsKey, HomeSweetHomeBought);
			PlayerPrefs.SetInt (s + WildAnimalsBought_PrefsKey, WildAnimalsBought);
			PlayerPrefs.SetInt (s + ThemeParkBought_PrefsKey, ThemeParkBought);
			PlayerPrefs.SetInt (s + OnTheBeachBought_PrefsKey, OnTheBeachBought);
			PlayerPrefs.SetInt (s + NewYorkBought_PrefsKey, NewYorkBought);
			PlayerPrefs.SetInt (s + ParisBought_PrefsKey, ParisBought);
		}
		// Bit 2 stores the achievement array as one key per slot, named AchievementsWon_PrefsKey
		// plus the index, so slot 7 goes under that key with "7" appended. AchievementsWon must
		// hold at least MAXACHIEVEMENTS entries.
		if ((NeedtoSave & SAVE_ACHIEVEMENTS) != 0) 
		{
			for (int i=0; i<MAXACHIEVEMENTS; i++) 
			{
				string x = AchievementsWon_PrefsKey + i.ToString ();
				PlayerPrefs.SetInt (s + x, AchievementsWon [i]);
			}
		}
		// Bit 4 stores quests the same way, but with a literal count of 100 rather than a named
		// limit, so HasPlayerBeatenQuests needs at least 100 entries. A shorter array would throw
		// partway through, leaving the earlier keys written and NeedtoSave still set.
		if ((NeedtoSave & SAVE_QUESTS) != 0) 
		{
			for (int i=0; i<MAXQUESTS; i++) 
			{
				string x = HasPlayerBeatenQuests_PrefsKey + i.ToString ();
				PlayerPrefs.SetInt (s + x, HasPlayerBeatenQuests [i]);
			}
		}
		// Bit 8 stores trophy ownership, one key per slot up to MAXTROPHIES.
		if ((NeedtoSave & SAVE_TROPHIES) != 0) 
		{
			for (int i=0; i<MAXTROPHIES; i++) 
			{
				string x = DoesPlayerOwnTrophies_PrefsKey + i.ToString ();
				PlayerPrefs.SetInt (s + x, DoesPlayerOwnTrophies [i]);
			}
		}
		// The main puzzle timer and the token timer share their own bit, so they can be written
		// without also rewriting the large pack arrays.
		if ((NeedtoSave & SAVE_MAINTIME) != 0) 
		{
			PlayerPrefs.SetInt (s + PuzzleTimes_PrefsKey, PuzzleTime);
			PlayerPrefs.SetInt (s + TokenTime_PrefsKey, TokenTime);
		}
		// This block writes the lock and status arrays for every pack, two keys per puzzle,
		// whichever pack is being played. The per-pack counts used here match the grid index
		// bounds in the bit 64 block: MAXMINIPUZZLES for the Mini and AfterDark arrays, 64 for
		// Summer and Winter, 100 for the middle packs, and 225 for New York and Paris.
		if ((NeedtoSave & SAVE_LOCKED) != 0) 
		{
			// GachaPuzzleStatus is written both here and in the SAVE_GACHA block, so either bit on
			// its own keeps it current.
			string x = s + GachaPuzzleStatus_PrefsKey;
			PlayerPrefs.SetInt (x, GachaPuzzleStatus);

			// x holds the prefixed base key and is reassigned before each array. Each element is
			// stored under base plus index, so MiniPuzzlesLocked[12] goes under
			// MiniPuzzlesLocked_PrefsKey followed by "12".
			x = s + MiniPuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXMINIPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), MiniPuzzlesLocked [i]);
			}
			x = s + MiniPuzzleStatus_PrefsKey;
			for (int i=0; i<MAXMINIPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), MiniPuzzleStatus [i]);
			}
			// The Summer and Winter arrays are written with a literal 64, the same bound the grid
			// block uses for packs 1 and 2.
			x = s + SummerPuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXSUMMERPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), SummerPuzzlesLocked [i]);
			}
			x = s + SummerPuzzleStatus_PrefsKey;
			for (int i=0; i<MAXSUMMERPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), SummerPuzzleStatus [i]);
			}
			x = s + WinterPuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXWINTERPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), WinterPuzzlesLocked [i]);
			}
			x = s + WinterPuzzleStatus_PrefsKey;
			for (int i=0; i<MAXWINTERPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), WinterPuzzleStatus [i]);
			}
			x = s + AfterDarkPuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXMINIPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), AfterDarkPuzzlesLocked [i]);
			}
			x = s + AfterDarkPuzzleStatus_PrefsKey;
			for (int i=0; i<MAXMINIPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), AfterDarkPuzzleStatus [i]);
			}
			// From here the pack arrays use a literal 100, matching the grid bound for packs 4, 5
			// and 7 to 10. Each array must have at least that many entries.
			x = s + PetStorePuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXPETSTOREPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), PetStorePuzzlesLocked [i]);
			}
			x = s + PetStorePuzzleStatus_PrefsKey;
			for (int i=0; i<MAXPETSTOREPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), PetStorePuzzleStatus [i]);
			}
			x = s + RestaurantPuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXRESTAURANTPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), RestaurantPuzzlesLocked [i]);
			}
			x = s + RestaurantPuzzleStatus_PrefsKey;
			for (int i=0; i<MAXRESTAURANTPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), RestaurantPuzzleStatus [i]);
			}
			x = s + HomeSweetHomePuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXHOMESWEETHOMEPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), HomeSweetHomePuzzlesLocked [i]);
			}
			x = s + HomeSweetHomePuzzleStatus_PrefsKey;
			for (int i=0; i<MAXHOMESWEETHOMEPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), HomeSweetHomePuzzleStatus [i]);
			}
			x = s + WildAnimalsPuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXWILDANIMALSPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), WildAnimalsPuzzlesLocked [i]);
			}
			x = s + WildAnimalsPuzzleStatus_PrefsKey;
			for (int i=0; i<MAXWILDANIMALSPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), WildAnimalsPuzzleStatus [i]);
			}
			x = s + ThemeParkPuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXTHEMEPARKPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), ThemeParkPuzzlesLocked [i]);
			}
			x = s + ThemeParkPuzzleStatus_PrefsKey;
			for (int i=0; i<MAXTHEMEPARKPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), ThemeParkPuzzleStatus [i]);
			}
			x = s + OnTheBeachPuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXONTHEBEACHPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), OnTheBeachPuzzlesLocked [i]);
			}
			x = s + OnTheBeachPuzzleStatus_PrefsKey;
			for (int i=0; i<MAXONTHEBEACHPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), OnTheBeachPuzzleStatus [i]);
			}
			// New York and Paris hold 225 entries each, the largest packs. Their grids below are
			// stored as 23 packed words instead of 15.
			x = s + NewYorkPuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXNEWYORKPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), NewYorkPuzzlesLocked [i]);
			}
			x = s + NewYorkPuzzleStatus_PrefsKey;
			for (int i=0; i<MAXNEWYORKPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), NewYorkPuzzleStatus [i]);
			}
			x = s + ParisPuzzlesLocked_PrefsKey;
			for (int i=0; i<MAXPARISPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), ParisPuzzlesLocked [i]);
			}
			x = s + ParisPuzzleStatus_PrefsKey;
			for (int i=0; i<MAXPARISPUZZLES; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), ParisPuzzleStatus [i]);
			}
		}
		// Gacha state consists of 600 beaten flags and the current gacha pack, puzzle, scroll
		// position, touched button and card, followed by the gacha grid. GachaPuzzlesBeaten needs
		// at least 600 entries.
		if ((NeedtoSave & SAVE_GACHA) != 0) 
		{
			string x = s + GachaPuzzlesBeaten_PrefsKey;
			for (int i=0; i<600; i++) 
			{
				PlayerPrefs.SetInt (x + i.ToString (), GachaPuzzlesBeaten [i]);
			}
			x = s + GachaPuzzleStatus_PrefsKey;
			PlayerPrefs.SetInt (x, GachaPuzzleStatus);
			x = s + GachaWhichPuzzlePack_PrefsKey;
			PlayerPrefs.SetInt (x, GachaWhichPuzzlePack);
			x = s + GachaWhichPuzzle_PrefsKey;
			PlayerPrefs.SetInt (x, GachaWhichPuzzle);
			x = s + GachaYscroll_PrefsKey;
			PlayerPrefs.SetInt (x, GachaYscroll);
			x = s + GachaWhichButtonTouchNum_PrefsKey;
			PlayerPrefs.SetInt (x, GachaWhichButtonTouchNum);
			x = s + GachaCardNum_PrefsKey;
			PlayerPrefs.SetInt (x, GachaCardNum);
			// The packed words are read from gridbitwise straight after this call, so the call
			// must leave them there. The gacha grid keys carry only a letter and no puzzle index,
			// so there is one stored gacha grid and each save overwrites it. gridbitwise is shared
			// with the bit 64 block, so it must be read here before that block calls
			// PreparePuzzleBitWise again.
			PreparePuzzleBitWise (0, 0);
			// Each word index maps to one letter suffix: word 0 is "A", word 14 is "O".
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "A", gridbitwise [0]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "B", gridbitwise [1]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "C", gridbitwise [2]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "D", gridbitwise [3]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "E", gridbitwise [4]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "F", gridbitwise [5]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "G", gridbitwise [6]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "H", gridbitwise [7]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "I", gridbitwise [8]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "J", gridbitwise [9]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "K", gridbitwise [10]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "L", gridbitwise [11]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "M", gridbitwise [12]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "N", gridbitwise [13]);
			PlayerPrefs.SetInt (s + gachagridbitwise_PrefKey + "O", gridbitwise [14]);
		}
		// Bit 64 saves a single grid: the one at index whichgridtosave in the pack that
		// FrontEnd.comp shows now. The pack is read at save time, so if the pack changed between
		// flagging and saving, the grid is filed under the new pack. A pack number with no branch
		// here, or an index outside that pack's bound, writes nothing for this bit, yet the bit is
		// still cleared at the end.
		if ((NeedtoSave & SAVE_JUSTONEPUZZLE) != 0) 
		{
			// Each branch checks the index against its own pack size before packing, so
			// PreparePuzzleBitWise is only given indices inside that pack. Its second argument is
			// always the same pack number the branch tests, so the packed grid matches the key
			// prefix used for storing it.
			if ((FrontEnd.comp.whichpuzzlepack == 0) && (whichgridtosave >= 0) && (whichgridtosave < MAXMINIPUZZLES))
			{
				PreparePuzzleBitWise (whichgridtosave, 0);
				// The key is the base key, then the word letter, then the grid index with no
				// separator: grid 12, word 1 gives gridbitwise_PrefKey + "B12". Because the single
				// letter always comes before the digits, every word and grid pair gets a distinct
				// key.
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + gridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
			}
			// Pack 1 uses the summer key prefix and a bound of 64. Pack 2 below uses the same
			// bound with the winter prefix.
			if ((FrontEnd.comp.whichpuzzlepack == 1) && (whichgridtosave >= 0) && (whichgridtosave < 64))
			{
				PreparePuzzleBitWise (whichgridtosave, 1);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + summergridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
			}
			if ((FrontEnd.comp.whichpuzzlepack == 2) && (whichgridtosave >= 0) && (whichgridtosave < 64))
			{
				PreparePuzzleBitWise (whichgridtosave, 2);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + wintergridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
			}
			// Pack 3 shares the MAXMINIPUZZLES bound with pack 0 but has its own key prefix, so
			// grids with the same index in the two packs never overwrite each other.
			if ((FrontEnd.comp.whichpuzzlepack == 3) && (whichgridtosave >= 0) && (whichgridtosave < MAXMINIPUZZLES))
			{
				PreparePuzzleBitWise (whichgridtosave, 3);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + afterdarkgridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
			}
			// Packs 4, 5 and 7 to 10 follow the same 15-word pattern with a bound of 100, each
			// under its own key prefix.
			if ((FrontEnd.comp.whichpuzzlepack == 4) && (whichgridtosave >= 0) && (whichgridtosave < 100))
			{
				PreparePuzzleBitWise (whichgridtosave, 4);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + petstoregridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
			}
			if ((FrontEnd.comp.whichpuzzlepack == 5) && (whichgridtosave >= 0) && (whichgridtosave < 100))
			{
				PreparePuzzleBitWise (whichgridtosave, 5);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + restaurantgridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
			}
			if ((FrontEnd.comp.whichpuzzlepack == 7) && (whichgridtosave >= 0) && (whichgridtosave < 100))
			{
				PreparePuzzleBitWise (whichgridtosave, 7);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + homesweethomegridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
			}
			if ((FrontEnd.comp.whichpuzzlepack == 8) && (whichgridtosave >= 0) && (whichgridtosave < 100))
			{
				PreparePuzzleBitWise (whichgridtosave, 8);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + wildanimalsgridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
			}
			if ((FrontEnd.comp.whichpuzzlepack == 9) && (whichgridtosave >= 0) && (whichgridtosave < 100))
			{
				PreparePuzzleBitWise (whichgridtosave, 9);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + themeparkgridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
			}
			if ((FrontEnd.comp.whichpuzzlepack == 10) && (whichgridtosave >= 0) && (whichgridtosave < 100))
			{
				PreparePuzzleBitWise (whichgridtosave, 10);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + onthebeachgridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
			}
			// Packs 11 and 12 allow indices up to 224 and store 23 words, A to W. Any code that
			// restores these grids must fetch all 23 keys, not 15.
			if ((FrontEnd.comp.whichpuzzlepack == 11) && (whichgridtosave >= 0) && (whichgridtosave < 225))
			{
				PreparePuzzleBitWise (whichgridtosave, 11);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
				// Words 15 to 22 are written only for these two packs, so gridbitwise must hold at
				// least 23 entries after PreparePuzzleBitWise is called for pack 11 or 12.
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "P" + whichgridtosave, gridbitwise [15]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "Q" + whichgridtosave, gridbitwise [16]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "R" + whichgridtosave, gridbitwise [17]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "S" + whichgridtosave, gridbitwise [18]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "T" + whichgridtosave, gridbitwise [19]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "U" + whichgridtosave, gridbitwise [20]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "V" + whichgridtosave, gridbitwise [21]);
				PlayerPrefs.SetInt (s + newyorkgridbitwise_PrefKey + "W" + whichgridtosave, gridbitwise [22]);
			}
			if ((FrontEnd.comp.whichpuzzlepack == 12) && (whichgridtosave >= 0) && (whichgridtosave < 225))
			{
				PreparePuzzleBitWise (whichgridtosave, 12);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "A" + whichgridtosave, gridbitwise [0]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "B" + whichgridtosave, gridbitwise [1]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "C" + whichgridtosave, gridbitwise [2]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "D" + whichgridtosave, gridbitwise [3]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "E" + whichgridtosave, gridbitwise [4]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "F" + whichgridtosave, gridbitwise [5]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "G" + whichgridtosave, gridbitwise [6]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "H" + whichgridtosave, gridbitwise [7]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "I" + whichgridtosave, gridbitwise [8]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "J" + whichgridtosave, gridbitwise [9]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "K" + whichgridtosave, gridbitwise [10]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "L" + whichgridtosave, gridbitwise [11]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "M" + whichgridtosave, gridbitwise [12]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "N" + whichgridtosave, gridbitwise [13]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "O" + whichgridtosave, gridbitwise [14]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "P" + whichgridtosave, gridbitwise [15]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "Q" + whichgridtosave, gridbitwise [16]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "R" + whichgridtosave, gridbitwise [17]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "S" + whichgridtosave, gridbitwise [18]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "T" + whichgridtosave, gridbitwise [19]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "U" + whichgridtosave, gridbitwise [20]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "V" + whichgridtosave, gridbitwise [21]);
				PlayerPrefs.SetInt (s + parisgridbitwise_PrefKey + "W" + whichgridtosave, gridbitwise [22]);
			}
		}
		
		// PlayerPrefs.SetInt only updates Unity's in-memory store, and Save writes it to disk
		// immediately. Without the flag the values wait until Unity flushes them on its own, such
		// as on a normal quit, and are lost if the process ends abruptly first.
		if (forceprefssave == true) 
		{
			PlayerPrefs.Save ();
		}
		// Both the force flag and the dirty mask are cleared only after every selected block is
		// written. A bit raised after this point, or an exception thrown above, leaves work
		// pending for the next call.
		forceprefssave = false;
		NeedtoSave = NOSAVENEEDED;
	}
}
