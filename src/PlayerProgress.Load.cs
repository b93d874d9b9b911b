/*
 * Restores the saved player state from Unity PlayerPrefs into the static fields and arrays of
 * PlayerProgress, or starts a new save when no saved state is found. The presence of the AorB key
 * selects the branch: a returning player has scalar settings, counters and purchase flags read
 * first, then per-section lock and status arrays, then the packed grid words of each in-progress
 * puzzle. For the grids, each puzzle's words are read into the shared gridbitwise buffer and
 * unpacked by DecodePuzzleBitWise before the next puzzle overwrites that buffer. The load also
 * pushes volumes into Example.comp and the control mode into Grid.comp, so those components must
 * exist before the call. Both branches end with SetupSaleIfRequired and, on Amazon builds, zeroed
 * rewarded-ad settings.
 */
using UnityEngine;


public partial class PlayerProgress {
	/// <summary>
	/// Entry point for restoring progress; it fills the class's static fields in place and returns
	/// nothing, so callers read the results from those fields afterwards.
	/// </summary>
	public static void LoadProgress()
	{
		// Scratch string reused for every key built below; its contents only matter between an
		// assignment and the GetInt call that follows it.
		string index;
		// Shared counter for every per-index loop in the method; each loop resets it to zero
		// before use.
		int loop;
		
		// Runs before any PlayerPrefs read, so anything not read below keeps the values set here,
		// and a new game saves exactly these values.
		InitialisePlayerProgress();
		// Every key lookup below is built with this value in front of the base key, so all reads
		// go through one naming scheme.
		string prefix = "";
		// The AorB key alone decides whether a save exists. If it is present, every other key is
		// read, and keys that are missing fall back to the GetInt default or to 0. If it is
		// absent, the method takes the new-game branch at the end.
		if(PlayerPrefs.HasKey(AorB_PrefsKey)==true){
			EverythingOpen = PlayerPrefs.GetInt(prefix+EverythingOpen_PrefKey);
			// A missing key gives 1 here, not 0, so an older save without this key is treated as
			// having its flag already set.
			givenfreecoinsflag = PlayerPrefs.GetInt(prefix+givenfreecoinsflag_PrefsKey,1);
			promotedalternatecontrolsflag = PlayerPrefs.GetInt(prefix+promotedalternatecontrolsflag_PrefsKey,0);
			visualstyle = PlayerPrefs.GetInt(prefix+visualstyle_PrefsKey,1);
			// If the scroll key is missing, the map scroll position falls back to MAXMINIPUZZLES
			// and not to 0.
			mapxscroll = PlayerPrefs.GetInt(prefix+mapxscroll_PrefsKey,MAXMINIPUZZLES);
			shownnowplayafterdark = PlayerPrefs.GetInt(prefix+shownnowplayafterdark_PrefsKey,0);
			// The check above uses the bare AorB key, but this read uses the prefixed key, so the
			// two only match while the prefix adds nothing to the key.
			AorB = PlayerPrefs.GetInt(prefix+AorB_PrefsKey);
			showngdpr = PlayerPrefs.GetInt(prefix+showngdpr_PrefsKey);
			ReplayPuzzleOfferRewardCount = PlayerPrefs.GetInt(prefix+ReplayPuzzleOfferRewardCount_PrefsKey);
			PromoOrSocial = PlayerPrefs.GetInt(prefix+PromoOrSocial_PrefsKey);
			showbackgroundpic = PlayerPrefs.GetInt(prefix+showbackgroundpic_PrefsKey);
			Coins = PlayerPrefs.GetInt(prefix+Coins_PrefsKey);
			TotalCoinsSpent = PlayerPrefs.GetInt(prefix+TotalCoinsSpent_PrefsKey);
			NumTimesShownDoublerAdvert = PlayerPrefs.GetInt(prefix+NumTimesShownDoublerAdvert_PrefsKey);
			TotalCoinsWon = PlayerPrefs.GetInt(prefix+TotalCoinsWon_PrefsKey);
			Tokens = PlayerPrefs.GetInt(prefix+Tokens_PrefsKey);
			// Takes a snapshot of the token count just loaded, before any reward is applied, so
			// other code can compare the count before and after a reward.
			OldTokensBeforeReward = Tokens;
			RewardedTokens=PlayerPrefs.GetInt(prefix+RewardedTokens_PrefsKey);
			NumberOfSquaresSolved = PlayerPrefs.GetInt(prefix+NumberOfSquaresSolved_PrefsKey,0);
			totalRVsWatched = PlayerPrefs.GetInt(prefix+TotalRVsWatched_PrefsKey,0);
			tapjoytokensawarded = PlayerPrefs.GetInt(prefix+Tapjoytokensawarded_PrefsKey,0);
			totaldaysplayed = PlayerPrefs.GetInt(prefix+Totaldaysplayed_PrefsKey,0);
			TotalCoinsPurchased = PlayerPrefs.GetInt(prefix+TotalCoinsPurchased_PrefsKey);
			DateOfLastCoinsPurchase = PlayerPrefs.GetInt(prefix+DateOfLastCoinsPurchase_PrefsKey);
			// The fallback is the field's own current value, so a missing key leaves whatever
			// InitialisePlayerProgress put there unchanged and does not reset it to 0.
			TotalTokensPurchased = PlayerPrefs.GetInt(prefix+TotalTokensPurchased_PrefsKey,TotalTokensPurchased);
			DateOfLastTokensPurchase = PlayerPrefs.GetInt(prefix+DateOfLastTokensPurchase_PrefsKey,DateOfLastTokensPurchase);
			CoinDoubler = PlayerPrefs.GetInt(prefix+CoinDoubler_PrefsKey);
			NoAdverts = PlayerPrefs.GetInt(prefix+NoAdverts_PrefsKey);
			AskedAboutNotifications = PlayerPrefs.GetInt(prefix+AskedAboutNotifications_PrefsKey);
			TodaysDayNum = PlayerPrefs.GetInt(prefix+TodaysDayNum_PrefsKey);
			LastPlayDate = PlayerPrefs.GetInt(prefix+LastPlayDate_PrefsKey);
			// Volumes are stored as integers with a default of 500 and are scaled by 1/1000 below;
			// a missing key therefore gives half volume.
			MusicVol = PlayerPrefs.GetInt(prefix+MusicVol_PrefsKey,500);
			SFXVol = PlayerPrefs.GetInt(prefix+SFXVol_PrefsKey,500);
			// The 1000.0f divisor forces float division: 500 becomes 0.5f, whereas integer
			// division 500/1000 would give 0 and silence the audio.
			Example.comp.musicVolume=MusicVol/1000.0f;
			Example.comp.sfxVolume=SFXVol/1000.0f;
			// If this flag is missing it defaults to 1, while the versioned flags below default to
			// 0; the rate-prompt check near the end of the method depends on this pair.
			NoMoreRateThisApp = PlayerPrefs.GetInt(prefix+NoMoreRateThisApp_PrefsKey,1);
			NoMoreRateThisAppv1point4 = PlayerPrefs.GetInt(prefix+NoMoreRateThisAppv1point4_PrefsKey,0);
			NoMoreRateThisAppv1point6 = PlayerPrefs.GetInt(prefix+NoMoreRateThisAppv1point6_PrefsKey,0);
			NoMoreRateThisAppv2point1 = PlayerPrefs.GetInt(prefix+NoMoreRateThisAppv2point1_PrefsKey,0);
			CoinsOnSpecialOffer = PlayerPrefs.GetInt(prefix+CoinsOnSpecialOffer_PrefsKey,0);
			TokensOnSpecialOffer = PlayerPrefs.GetInt(prefix+TokensOnSpecialOffer_PrefsKey,0);
			CoinsExtraPercentage = PlayerPrefs.GetInt(prefix+CoinsExtraPercentage_PrefsKey,0);
			TokensExtraPercentage = PlayerPrefs.GetInt(prefix+TokensExtraPercentage_PrefsKey,0);
			// A value of -1 marks a special offer that has never been offered, which keeps it
			// apart from a stored date value of 0.
			SpecialOffer1LastDateOffered = PlayerPrefs.GetInt(prefix+SpecialOffer1LastDateOffered_PrefsKey,-1);
			SpecialOffer2LastDateOffered = PlayerPrefs.GetInt(prefix+SpecialOffer2LastDateOffered_PrefsKey,-1);
			SpecialOffer3LastDateOffered = PlayerPrefs.GetInt(prefix+SpecialOffer3LastDateOffered_PrefsKey,-1);
			SpecialOffer4LastDateOffered = PlayerPrefs.GetInt(prefix+SpecialOffer4LastDateOffered_PrefsKey,-1);
			SpecialOfferTimeStamp = PlayerPrefs.GetInt(prefix+SpecialOfferTimeStamp_PrefsKey,0);
			// A missing key gives an allowance of 8 free tokens (and, on the next line, 8 free
			// coins) for watching ads.
			NumFreeTokensLeftForWatchingAds = PlayerPrefs.GetInt(prefix+NumFreeTokensLeftForWatchingAds_PrefsKey,8);
			NumFreeCoinsLeftForWatchingAds = PlayerPrefs.GetInt(prefix+NumFreeCoinsLeftForWatchingAds_PrefsKey,8);
			AdvertsWatchedCount = PlayerPrefs.GetInt(prefix+AdvertsWatchedCount_PrefsKey);
			VideoAdvertStartPoint = PlayerPrefs.GetInt(prefix+VideoAdvertStartPoint_PrefsKey);
			NumFacebookPosts = PlayerPrefs.GetInt(prefix+NumFacebookPosts_PrefsKey,0);
			NumTwitterTweets = PlayerPrefs.GetInt(prefix+NumTwitterTweets_PrefsKey,0);
			LastTapjoyAmount = PlayerPrefs.GetInt(prefix+LastTapjoyAmount_PrefsKey,0);
			DateFirstPlayed = PlayerPrefs.GetInt(prefix+DateFirstPlayed_PrefsKey,0);
			touchedhintorgoldengrid = PlayerPrefs.GetInt(prefix+touchedhintorgoldengrid_PrefsKey,0);
			touchedpausebutton = PlayerPrefs.GetInt(prefix+touchedpausebutton_PrefsKey,0);
			touchedprogressbutton = PlayerPrefs.GetInt(prefix+touchedprogressbutton_PrefsKey,0);
			touchedtimebutton = PlayerPrefs.GetInt(prefix+touchedtimebutton_PrefsKey,0);
			hintson = PlayerPrefs.GetInt(prefix+hintson_PrefsKey,1);
			likedonfacebook = PlayerPrefs.GetInt(prefix+likedonfacebook_PrefsKey,0);
			followedontwitter =  PlayerPrefs.GetInt(prefix+followedontwitter_PrefsKey,0);
			lifetimeIAPvalue = PlayerPrefs.GetInt(prefix+lifetimeIAPvalue_PrefsKey,0);
			// The stored control mode is copied into Grid.comp right away, and every cursor and
			// its previous position is set to 0. A loaded game therefore starts with the cursors
			// at the origin, whatever positions were in use before the save.
			storedcontrolmode = PlayerPrefs.GetInt(prefix+storedcontrolmode_PrefsKey,0);
			Grid.comp.controlmode = storedcontrolmode;
			// The old* cursor fields are cleared along with the current ones, so the first
			// comparison between current and previous values after loading sees no movement.
			Grid.comp.controlmode1subcontrol=0;
			Grid.comp.cursorX=0;
			Grid.comp.cursorY=0;
			Grid.comp.cursorX2=0;
			Grid.comp.cursorY2=0;
			Grid.comp.oldcontrolmode1subcontrol=0;
			Grid.comp.oldcursorX=0;
			Grid.comp.oldcursorY=0;
			Grid.comp.oldcursorX2=0;
			Grid.comp.oldcursorY2=0;
			// Each purchasable section has its own bought flag, and each defaults to 0 (not
			// bought) when the key is missing.
			RestaurantBought = PlayerPrefs.GetInt(prefix+RestaurantBought_PrefsKey,0);
			HomeSweetHomeBought = PlayerPrefs.GetInt(prefix+HomeSweetHomeBought_PrefsKey,0);
			WildAnimalsBought = PlayerPrefs.GetInt(prefix+WildAnimalsBought_PrefsKey,0);
			ThemeParkBought = PlayerPrefs.GetInt(prefix+ThemeParkBought_PrefsKey,0);
			OnTheBeachBought = PlayerPrefs.GetInt(prefix+OnTheBeachBought_PrefsKey,0);
			NewYorkBought = PlayerPrefs.GetInt(prefix+NewYorkBought_PrefsKey,0);
			ParisBought = PlayerPrefs.GetInt(prefix+ParisBought_PrefsKey,0);
			
			// Array keys are the base key followed by the element index as text; for example,
			// element 3 is read from AchievementsWon_PrefsKey+"3". A missing element reads as 0.
			for(loop=0;loop<MAXACHIEVEMENTS;loop++){
				index = AchievementsWon_PrefsKey+loop;
				AchievementsWon[loop]=PlayerPrefs.GetInt(prefix+index);
			}
			
			// Quest and trophy entries use the same key scheme of base key plus index, so each
			// array needs as many saved keys as its MAX constant. Elements that were never saved
			// read as 0.
			for(loop=0;loop<MAXQUESTS;loop++){
				index = HasPlayerBeatenQuests_PrefsKey+loop;
				HasPlayerBeatenQuests[loop]=PlayerPrefs.GetInt(prefix+index);
			}
			
			for(loop=0;loop<MAXTROPHIES;loop++){
				index = DoesPlayerOwnTrophies_PrefsKey+loop;
				DoesPlayerOwnTrophies[loop]=PlayerPrefs.GetInt(prefix+index);
			}
			
			// The puzzle timer is read through the scratch key variable, while the token timer on
			// the next line is read by passing its key directly; both forms produce the same
			// prefixed lookup.
			index = PuzzleTimes_PrefsKey;
			PuzzleTime =PlayerPrefs.GetInt(prefix+index);
			TokenTime =PlayerPrefs.GetInt(prefix+TokenTime_PrefsKey);

			// Gacha state is six scalar values, each defaulting to 0; from here on the prefix is
			// added to the scratch key before GetInt rather than inside the call.
			index = GachaPuzzleStatus_PrefsKey;
			GachaPuzzleStatus = PlayerPrefs.GetInt(prefix+index,0);
			index = prefix+GachaWhichPuzzlePack_PrefsKey;
			GachaWhichPuzzlePack = PlayerPrefs.GetInt(index,0);
			index = prefix+GachaWhichPuzzle_PrefsKey;
			GachaWhichPuzzle = PlayerPrefs.GetInt(index,0);
			index = prefix+GachaYscroll_PrefsKey;
			GachaYscroll = PlayerPrefs.GetInt(index,0);
			index = prefix+GachaWhichButtonTouchNum_PrefsKey;
			GachaWhichButtonTouchNum = PlayerPrefs.GetInt(index,0);
			index = prefix+GachaCardNum_PrefsKey;
			GachaCardNum = PlayerPrefs.GetInt(index,0);

			// Mini-puzzle lock flags have no default, so a missing key reads as 0. The other
			// sections' lock loops below pass 1, so their missing entries stay locked.
			for(loop=0;loop<MAXMINIPUZZLES;loop++) {
				index = MiniPuzzlesLocked_PrefsKey + loop; 		
				MiniPuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
			// Status values are read before any grid data, because the grid-loading loops further
			// down only read and decode puzzles whose status equals 1.
			for(loop=0;loop<MAXMINIPUZZLES;loop++) {
				index = MiniPuzzleStatus_PrefsKey + loop; 		
				MiniPuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
			// Summer lock flags default to 1 (locked) when missing, but the four assignments that
			// follow overwrite entries 0, 1, 8 and 9 with 0.
			for(loop=0;loop<MAXSUMMERPUZZLES;loop++) {
				index = SummerPuzzlesLocked_PrefsKey + loop; 		
				SummerPuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}
			// These four entries are unlocked on every load, whatever was saved, so
			// MAXSUMMERPUZZLES must be at least 10 or the index 9 write throws.
			SummerPuzzlesLocked[0]=0;
			SummerPuzzlesLocked[1]=0;
			SummerPuzzlesLocked[8]=0;
			SummerPuzzlesLocked[9]=0;

			for(loop=0;loop<MAXWINTERPUZZLES;loop++) {
				index = WinterPuzzlesLocked_PrefsKey + loop; 		
				WinterPuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}
			// The winter section keeps the same rule as summer: entries 0, 1, 8 and 9 are forced
			// unlocked after the saved flags are read, which requires at least 10 winter puzzles.
			WinterPuzzlesLocked[0]=0;
			WinterPuzzlesLocked[1]=0;
			WinterPuzzlesLocked[8]=0;
			WinterPuzzlesLocked[9]=0;

			// After-dark puzzles are sized by MAXMINIPUZZLES, not by a constant of their own, so
			// the after-dark arrays must be at least that long.
			for(loop=0;loop<MAXMINIPUZZLES;loop++) {
				index = AfterDarkPuzzlesLocked_PrefsKey + loop; 		
				AfterDarkPuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}
			
			for(loop=0;loop<MAXMINIPUZZLES;loop++) {
				index = AfterDarkPuzzleStatus_PrefsKey + loop; 		
				AfterDarkPuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
			// Each remaining section reads its lock flags with a default of 1, so a section added
			// after a save was written starts with every puzzle locked.
			for(loop=0;loop<MAXPETSTOREPUZZLES;loop++) {
				index = PetStorePuzzlesLocked_PrefsKey + loop; 		
				PetStorePuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}
			
			for(loop=0;loop<MAXRESTAURANTPUZZLES;loop++) {
				index = RestaurantPuzzlesLocked_PrefsKey + loop; 		
				RestaurantPuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}
			
			for(loop=0;loop<MAXHOMESWEETHOMEPUZZLES;loop++) {
				index = HomeSweetHomePuzzlesLocked_PrefsKey + loop; 		
				HomeSweetHomePuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}
			
			for(loop=0;loop<MAXWILDANIMALSPUZZLES;loop++) {
				index = WildAnimalsPuzzlesLocked_PrefsKey + loop; 		
				WildAnimalsPuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}
			
			for(loop=0;loop<MAXTHEMEPARKPUZZLES;loop++) {
				index = ThemeParkPuzzlesLocked_PrefsKey + loop; 		
				ThemeParkPuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}
			
			for(loop=0;loop<MAXONTHEBEACHPUZZLES;loop++) {
				index = OnTheBeachPuzzlesLocked_PrefsKey + loop; 		
				OnTheBeachPuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}

			// New York and Paris use the same lock-key scheme as the other sections; their grids
			// differ only in the number of packed words read further down.
			for(loop=0;loop<MAXNEWYORKPUZZLES;loop++) {
				index = NewYorkPuzzlesLocked_PrefsKey + loop; 		
				NewYorkPuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}

			for(loop=0;loop<MAXPARISPUZZLES;loop++) {
				index = ParisPuzzlesLocked_PrefsKey + loop; 		
				ParisPuzzlesLocked[loop] =PlayerPrefs.GetInt(prefix+index,1);
			}


			// Every section's status array defaults to 0 for missing keys. A status of exactly 1
			// is the only value that makes the grid loop below read and decode that puzzle.
			for(loop=0;loop<MAXSUMMERPUZZLES;loop++) {
				index = SummerPuzzleStatus_PrefsKey + loop; 		
				SummerPuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
			for(loop=0;loop<MAXWINTERPUZZLES;loop++) {
				index = WinterPuzzleStatus_PrefsKey + loop; 		
				WinterPuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
			for(loop=0;loop<MAXPETSTOREPUZZLES;loop++) {
				index = PetStorePuzzleStatus_PrefsKey + loop; 		
				PetStorePuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
			for(loop=0;loop<MAXRESTAURANTPUZZLES;loop++) {
				index = RestaurantPuzzleStatus_PrefsKey + loop; 		
				RestaurantPuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
			for(loop=0;loop<MAXHOMESWEETHOMEPUZZLES;loop++) {
				index = HomeSweetHomePuzzleStatus_PrefsKey + loop; 		
				HomeSweetHomePuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
			for(loop=0;loop<MAXWILDANIMALSPUZZLES;loop++) {
				index = WildAnimalsPuzzleStatus_PrefsKey + loop; 		
				WildAnimalsPuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
			for(loop=0;loop<MAXTHEMEPARKPUZZLES;loop++) {
				index = ThemeParkPuzzleStatus_PrefsKey + loop; 		
				ThemeParkPuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
			for(loop=0;loop<MAXONTHEBEACHPUZZLES;loop++) {
				index = OnTheBeachPuzzleStatus_PrefsKey + loop; 		
				OnTheBeachPuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}

			for(loop=0;loop<MAXNEWYORKPUZZLES;loop++) {
				index = NewYorkPuzzleStatus_PrefsKey + loop; 		
				NewYorkPuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}
			
	
			for(loop=0;loop<MAXPARISPUZZLES;loop++) {
				index = ParisPuzzleStatus_PrefsKey + loop; 		
				ParisPuzzleStatus[loop] =PlayerPrefs.GetInt(prefix+index);
			}


			// The count of 600 is written into the loop, so GachaPuzzlesBeaten must hold at least
			// 600 elements. Its keys run from the base key plus "0" to the base key plus "599".
			for(loop=0;loop<600;loop++) {
				index = GachaPuzzlesBeaten_PrefsKey + loop; 		
				GachaPuzzlesBeaten[loop] =PlayerPrefs.GetInt(prefix+index,0);
			}
			// This is called only after all 600 entries are loaded, because the section totals it
			// produces are worked out from the array just filled.
			CalculateGachaSectionsBeaten();
			
			// The single gacha grid is stored as 15 integers under keys ending in the letters A to
			// O with no puzzle number; word k goes into gridbitwise[k].
			index = prefix+gachagridbitwise_PrefKey+"A";
			gridbitwise[0] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"B";
			gridbitwise[1] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"C";
			gridbitwise[2] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"D";
			gridbitwise[3] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"E";
			gridbitwise[4] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"F";
			gridbitwise[5] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"G";
			gridbitwise[6] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"H";
			gridbitwise[7] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"I";
			gridbitwise[8] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"J";
			gridbitwise[9] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"K";
			gridbitwise[10] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"L";
			gridbitwise[11] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"M";
			gridbitwise[12] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"N";
			gridbitwise[13] = PlayerPrefs.GetInt(index);
			index = prefix+gachagridbitwise_PrefKey+"O";
			gridbitwise[14] = PlayerPrefs.GetInt(index);
			
			



			// Unpacks the 15 gacha words just staged in gridbitwise, with -1 as the second
			// argument. This must run before the loops below reuse and overwrite the same buffer.
			DecodePuzzleBitWise(0,-1);
				
			// Only mini-puzzles with status 1 have their grid read. For those, whichgridtosave is
			// set to the puzzle number and appears in the key suffix; puzzle 12's first word, for
			// example, is read from gridbitwise_PrefKey+"A12".
			for(loop=0;loop<MAXMINIPUZZLES;loop++) {
				if (MiniPuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					// Each key is the section base key, then a letter A to O giving the word slot,
					// then the puzzle number. The letter comes before the number, so "A1" followed
					// by more digits cannot be confused with a different slot.
					index = prefix+gridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+gridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					// Decoding happens inside the loop, once per puzzle, because the next
					// qualifying puzzle overwrites gridbitwise. Mini-puzzles pass 0 as the second
					// argument.
					DecodePuzzleBitWise(loop,0);
				}
			}
			
			// The after-dark grids use their own base key and pass 3 to DecodePuzzleBitWise, even
			// though they run after the mini-puzzles, so the second argument does not follow
			// loading order.
			for(loop=0;loop<MAXMINIPUZZLES;loop++) {
				if (AfterDarkPuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+afterdarkgridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+afterdarkgridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,3);
				}
			}
			
			// The summer grids follow the same 15-word pattern with summergridbitwise_PrefKey and
			// pass 1 when decoding.
			for(loop=0;loop<MAXSUMMERPUZZLES;loop++) {
				if (SummerPuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+summergridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+summergridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,1);
				}
			}
			
			// The winter grids follow the same pattern with wintergridbitwise_PrefKey and pass 2
			// when decoding.
			for(loop=0;loop<MAXWINTERPUZZLES;loop++) {
				if (WinterPuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+wintergridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+wintergridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,2);
				}
			}
			
			// The pet store grids pass 4 when decoding. Like every 15-word section, they write
			// only gridbitwise entries 0 to 14.
			for(loop=0;loop<MAXPETSTOREPUZZLES;loop++) {
				if (PetStorePuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+petstoregridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+petstoregridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,4);
				}
			}
			
			// The restaurant grids pass 5 when decoding.
			for(loop=0;loop<MAXRESTAURANTPUZZLES;loop++) {
				if (RestaurantPuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+restaurantgridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+restaurantgridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,5);
				}
			}
			
			// The home-sweet-home grids pass 7 when decoding.
			for(loop=0;loop<MAXHOMESWEETHOMEPUZZLES;loop++) {
				if (HomeSweetHomePuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+homesweethomegridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+homesweethomegridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,7);
				}
			}
			
			// The wild animals grids pass 8 when decoding.
			for(loop=0;loop<MAXWILDANIMALSPUZZLES;loop++) {
				if (WildAnimalsPuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+wildanimalsgridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+wildanimalsgridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,8);
				}
			}
			
			// The theme park grids pass 9 when decoding.
			for(loop=0;loop<MAXTHEMEPARKPUZZLES;loop++) {
				if (ThemeParkPuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+themeparkgridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+themeparkgridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,9);
				}
			}
			
			// The on-the-beach grids pass 10 when decoding and are the last section read with 15
			// words.
			for(loop=0;loop<MAXONTHEBEACHPUZZLES;loop++) {
				if (OnTheBeachPuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+onthebeachgridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+onthebeachgridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,10);

				}
			}

			// New York grids are stored as 23 words, letters A to W, so gridbitwise must have at
			// least 23 entries; these puzzles are decoded with 11 as the second argument.
			for(loop=0;loop<MAXNEWYORKPUZZLES;loop++) {
				if (NewYorkPuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+newyorkgridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					// Words P to W (entries 15 to 22) are read only for New York and Paris; the
					// 15-word sections above leave these entries untouched.
					index = prefix+newyorkgridbitwise_PrefKey+"P"+whichgridtosave;
					gridbitwise[15] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"Q"+whichgridtosave;
					gridbitwise[16] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"R"+whichgridtosave;
					gridbitwise[17] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"S"+whichgridtosave;
					gridbitwise[18] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"T"+whichgridtosave;
					gridbitwise[19] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"U"+whichgridtosave;
					gridbitwise[20] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"V"+whichgridtosave;
					gridbitwise[21] = PlayerPrefs.GetInt(index);
					index = prefix+newyorkgridbitwise_PrefKey+"W"+whichgridtosave;
					gridbitwise[22] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,11);
				}
			}

			// Paris grids also use 23 words, A to W, and are decoded with 12, which is the last
			// grid section read.
			for(loop=0;loop<MAXPARISPUZZLES;loop++) {
				if (ParisPuzzleStatus[loop]==1) {
					whichgridtosave = loop;
					index = prefix+parisgridbitwise_PrefKey+"A"+whichgridtosave;
					gridbitwise[0] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"B"+whichgridtosave;
					gridbitwise[1] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"C"+whichgridtosave;
					gridbitwise[2] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"D"+whichgridtosave;
					gridbitwise[3] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"E"+whichgridtosave;
					gridbitwise[4] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"F"+whichgridtosave;
					gridbitwise[5] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"G"+whichgridtosave;
					gridbitwise[6] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"H"+whichgridtosave;
					gridbitwise[7] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"I"+whichgridtosave;
					gridbitwise[8] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"J"+whichgridtosave;
					gridbitwise[9] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"K"+whichgridtosave;
					gridbitwise[10] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"L"+whichgridtosave;
					gridbitwise[11] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"M"+whichgridtosave;
					gridbitwise[12] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"N"+whichgridtosave;
					gridbitwise[13] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"O"+whichgridtosave;
					gridbitwise[14] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"P"+whichgridtosave;
					gridbitwise[15] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"Q"+whichgridtosave;
					gridbitwise[16] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"R"+whichgridtosave;
					gridbitwise[17] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"S"+whichgridtosave;
					gridbitwise[18] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"T"+whichgridtosave;
					gridbitwise[19] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"U"+whichgridtosave;
					gridbitwise[20] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"V"+whichgridtosave;
					gridbitwise[21] = PlayerPrefs.GetInt(index);
					index = prefix+parisgridbitwise_PrefKey+"W"+whichgridtosave;
					gridbitwise[22] = PlayerPrefs.GetInt(index);
					DecodePuzzleBitWise(loop,12);
				}
			}



			
			// The rate prompt is re-armed only when the original flag is 1 and the later versioned
			// flag is still 0. The threshold is then set two sections past the current count; for
			// example, 5 completed sections give a threshold of 7.
			if((NoMoreRateThisApp==1)&&(NoMoreRateThisAppv2point1==0)){
				howmanysectionsbeforeratethisapp = GetNumberOfSectionsCompleted()+2;
			}

		}else{ // a new game

			// For a new game, the save flag is set to SAVEEVERYTHING before SaveProgress runs, so
			// the initial values from InitialisePlayerProgress are written out in full.
			NeedtoSave = SAVEEVERYTHING;
			SaveProgress();
		}
		// This runs after both branches, so sale setup sees either the loaded values or the
		// freshly saved initial ones.
		SetupSaleIfRequired();
		// On Amazon builds this overrides the Tapjoy switch and the three rewarded-ad priorities
		// with 0 on every load. It runs last, so nothing earlier in this method can leave them
		// set.
		if(AndroidUtils.isAmazonBuild==true){ // can't use Tapjoy
			TapjoyOn=0;
			UnityRewardedAdsPriority=0;
			FlurryRewardedAdsPriority=0;
			TapjoyRewardedAdsPriority=0;
		}
	}
}
