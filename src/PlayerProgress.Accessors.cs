/*
 * Static access to PlayerProgress's stored state: getters, setters that mark a save category by
 * OR-ing a flag into NeedtoSave, and counters over the per-pack puzzle status arrays. The per-pack
 * counters take no pack argument; they read FrontEnd.comp.whichpuzzlepack, so callers set that
 * field first, and the totals helpers save and restore it around their own sweeps. Currency
 * setters also refresh the HUD through Info.comp, and the token setter reschedules local
 * notifications. Time helpers turn second counts into zero-padded strings.
 */
using UnityEngine;
using UnityEngine.UI;
using Facebook.Unity;
using System;

public partial class PlayerProgress
{
	protected virtual void Start()
	{
	}

	protected virtual void OnDestroy()
	{
	}


    public static int GetTodaysDayNum() { return TodaysDayNum; }
    public static int GetLastPlayDate() { return LastPlayDate; }

	public static int GetEverythingOpen()
	{
		return EverythingOpen;
	}

	/// <summary>
	/// The flags are stored as ints; these getters return true only for exactly 1, so any other
	/// value reads as false.
	/// </summary>
	static public bool Gettouchedhintorgoldengrid() { return touchedhintorgoldengrid == 1; }
	static public bool Gettouchedpausebutton() { return touchedpausebutton == 1; }
	static public bool Gettouchedprogressbutton() { return touchedprogressbutton == 1; }
	static public bool Gettouchedtimebutton() { return touchedtimebutton == 1; }
	static public int Getgivenfreecoinsflag() { return givenfreecoinsflag; }
	static public int Getpromotedalternatecontrolsflag() { return promotedalternatecontrolsflag; }
	static public int Getvisualstyle() { return visualstyle; }
	static public bool Gethintson() { return hintson == 1; }
	static public int Getmapscroll() { return mapxscroll; }
	static public int Getshownnowplayafterdark() { return shownnowplayafterdark; }
	static public bool Getlikedonfacebook() { return likedonfacebook == 1; }
	static public bool Getfollowedontwitter() { return followedontwitter == 1; }
	static public int GetAorB() { return AorB; }
	static public int Getshowngdpr() { return showngdpr; }
	static public int GetlifetimeIAPvalue() { return lifetimeIAPvalue; }

	static public int GetReplayPuzzleOfferRewardCount() { return ReplayPuzzleOfferRewardCount; }
	static public int GetPromoOrSocial() { return PromoOrSocial; }

	static public int Getshowbackgroundpic() { return showbackgroundpic; }
	static public int GetCoins() { return Coins; }
	static public int GetTotalCoinsSpent() { return TotalCoinsSpent; }
	static public int GetTotalRVsWatched() { return totalRVsWatched; }
	static public int GetTapjoyTokensAwarded() { return tapjoytokensawarded; }
	static public int GetTotalDaysPlayed() { return totaldaysplayed; }
	static public int GetNumTimesShownDoublerAdvert() { return NumTimesShownDoublerAdvert; }
	static public int GetTotalCoinsWon() { return TotalCoinsWon; }
	static public int GetTokens() { return Tokens; }
	static public int GetRewardedTokens() { return RewardedTokens; }
	static public int GetCoinDoubler() { return CoinDoubler; }
	static public int GetAskedAboutNotifications() { return AskedAboutNotifications; }
	static public int getMainTime() { return PuzzleTime; }
	static public int getTokenTime() { return TokenTime; }
	static public int getShowGoldenGridPopup() { return ShowGoldenGridPopup; }
	static public int getShowHintPopup() { return ShowHintPopup; }
	static public int getcostperreveal() { return costperreveal; }
	static public int getcostperbin() { return costperbin; }
	static public int getcostpertrophy() { return costpertrophy; }
	static public int getcostpertimedchallenge() { return costpertimedchallenge; }
	static public int getCostPerQuest() { return CostPerQuest; }
	static public int getGiftCoins() { return GiftCoins; }
	static public int getRewardForTrophyWord() { return RewardForTrophyWord; }
	static public int getRewardForFindingWord() { return RewardForFindingWord; }
	static public int getMaxRegenTokens() { return MaxRegenTokens; }
	static public int getLastTokenReward() { return LastTokenReward; }
	static public int GetNumFreeTokensFromWatchingAd() { return NumFreeTokensLeftForWatchingAds; }
	static public int GetNumFreeCoinsFromWatchingAd() { return NumFreeCoinsLeftForWatchingAds; }
	static public int GetAdvertsWatchedCount() { return AdvertsWatchedCount; }
	static public int GetVideoAdvertStartPoint() { return VideoAdvertStartPoint; }
	static public int GetAdvertsNeededToGetAToken() { return AdvertsNeededToGetAToken; }
	static public int Getallowwatchadtounlockpuzzlefeature() { return allowwatchadtounlockpuzzlefeature; }
	static public int Getallowpurchasepacks() { return allowpurchasepacks; }
	static public int GetNumFaceBookPosts() { return NumFacebookPosts; }
	static public int GetNumTwitterTweets() { return NumTwitterTweets; }
	static public int GetLastTapjoyAmount() { return LastTapjoyAmount; }
	static public int GetDateFirstPlayed() { return DateFirstPlayed; }

	/// <summary>
	/// Flags are OR-ed in, so several save categories can be pending at once; nothing here clears
	/// them.
	/// </summary>
	static public void SetNeedToSave(int flag) { NeedtoSave |= flag; }

	static public bool GetTapjoyOn() { return TapjoyOn == 1; }
	static public int GetUnityRewardedAdsPriority() { return UnityRewardedAdsPriority; }
	static public int GetVungleRewardedAdsPriority() { return VungleRewardedAdsPriority; }
	static public int GetFlurryRewardedAdsPriority() { return FlurryRewardedAdsPriority; }
	static public int GetTapjoyRewardedAdsPriority() { return TapjoyRewardedAdsPriority; }
	static public int GetChartboostRewardedAdsPriority() { return ChartboostRewardedAdsPriority; }
	static public int GetAdMobRewardedAdsPriority() { return AdMobRewardedAdsPriority; }
	static public int GetFacebookRewardedAdsPriority() { return FacebookRewardedAdsPriority; }
	static public int GetIronSourceRewardedAdsPriority() { return IronSourceRewardedAdsPriority; }
	static public int GetChartBoostOnBootup() { return ChartBoostOnBootup; }
	static public int GetVungleGender() { return VungleGender; }
	static public int GetVungleAge() { return VungleAge; }

	static public int GetNoAdverts() { return NoAdverts; }
	static public int GetRewardScreenRewardTokens() { return RewardScreenRewardTokens; }

	static public int GetFacebookInterstitialAllowed() { return FacebookInterstitialAllowed; }
	static public int GetChartboostInterstitialOn() { return ChartboostInterstitialOn; }
	static public int GetAmazonInterstitialOn() { return AmazonInterstitialOn; }
	static public int GetFacebookInterstitialOn() { return FacebookInterstitialOn; }
	static public int GetInMobiInterstitialOn() { return InMobiInterstitialOn; }
	static public int GetAppLovinInterstitialOn() { return AppLovinInterstitialOn; }
	static public int GetTapjoyInterstitialOn() { return TapjoyInterstitialOn; }
	static public int GetAdMobInterstitialOn() { return AdMobInterstitialOn; }
	static public int GetIronSourceInterstitialOn() { return IronSourceInterstitialOn; }
	static public int GetInMobiRewardedAdsPriority() { return InMobiRewardedAdsPriority; }
	static public int GetAppLovinRewardedAdsPriority() { return AppLovinRewardedAdsPriority; }




	/// <summary>
	/// Unlike most setters here, this one and setTapJoyPressed leave NeedtoSave untouched.
	/// </summary>
	static public void setsuppressbanners(int val) { suppressbanners = val; }

	static public void setReplayPuzzleOfferRewardCount(int val) { ReplayPuzzleOfferRewardCount = val; NeedtoSave |= SAVESETTINGS; }

	static public void setTapJoyPressed() { tapjoyhasbeenpressed = 1; }
	public static int GetTapJoyPressed() { return tapjoyhasbeenpressed; }


	static public int GetSuppressBanners() { return suppressbanners; }

    /// <summary>
    /// A quest counts only when its entry equals SAVEEVERYTHING, the same value that
    /// SetHasBeatenQuest treats as final.
    /// </summary>
    static public int GetNumberOfQuestsBeaten()
    {
        int num = 0;
        for (int i = 0; i < MAXQUESTS; ++i)
        {
            if (HasPlayerBeatenQuests[i] == SAVEEVERYTHING)
            {
                ++num;
            }
        }
        return num;
    }

    static public int GetNumberOfTrophiesOwned()
	{
		int num = 0;
		// Any non-zero entry counts as owned.
		for  (int i=0;i<MAXTROPHIES;i++)
		{
			if (DoesPlayerOwnTrophies[i] != 0)
			{
				num ++;
			}
		}
		return num;
	}

	static public int GetNumberOfSquaresFound()
	{
		return NumberOfSquaresSolved;
	}


	/// <summary>
	/// Sums packs 0–5, 7 and 8, then 9 and 10 when THEMEPARKANDBEACH is 1, then 11, then 12 when
	/// PARISON is 1; index 6 is skipped. The caller's pack index is restored afterwards, and
	/// FrontEnd.comp must exist for this to run.
	/// </summary>
	static public int GetTotalNumberofSectionsCompletedOverallPacks()
	{
		int storewhichpuzzlepack = FrontEnd.comp.whichpuzzlepack;
		
		FrontEnd.comp.whichpuzzlepack = 0;
		int num =  GetNumberOfSectionsCompleted();
		FrontEnd.comp.whichpuzzlepack = 1;
		num += GetNumberOfSectionsCompleted();
		FrontEnd.comp.whichpuzzlepack = 2;
		num += GetNumberOfSectionsCompleted();
		FrontEnd.comp.whichpuzzlepack = 3;
		num +=  GetNumberOfSectionsCompleted();
		FrontEnd.comp.whichpuzzlepack = 4;
		num +=  GetNumberOfSectionsCompleted();
		FrontEnd.comp.whichpuzzlepack = 5;
		num +=  GetNumberOfSectionsCompleted();
		FrontEnd.comp.whichpuzzlepack = 7;
		num +=  GetNumberOfSectionsCompleted();
		FrontEnd.comp.whichpuzzlepack = 8;
		num +=  GetNumberOfSectionsCompleted();


		if (FrontEnd.THEMEPARKANDBEACH == 1)
		{
			FrontEnd.comp.whichpuzzlepack = 9;
			num +=  GetNumberOfSectionsCompleted();
			FrontEnd.comp.whichpuzzlepack = 10;
			num +=  GetNumberOfSectionsCompleted();

		}
		FrontEnd.comp.whichpuzzlepack = 11;
		num +=  GetNumberOfSectionsCompleted();

		if (FrontEnd.PARISON == 1)
		{
			FrontEnd.comp.whichpuzzlepack = 12;
			num +=  GetNumberOfSectionsCompleted();
		}

		
		FrontEnd.comp.whichpuzzlepack = storewhichpuzzlepack;


		return num;
	}

	/// <summary>
	/// Covers only packs 11 and 12, with 12 included only when Paris is on.
	/// </summary>
	static public int GetTotalNumberofColorSectionsCompleted()
	{
		int storewhichpuzzlepack = FrontEnd.comp.whichpuzzlepack;
		
		FrontEnd.comp.whichpuzzlepack = 11;
		int num =  GetNumberOfSectionsCompleted();

		if (FrontEnd.PARISON == 1)
		{
			FrontEnd.comp.whichpuzzlepack = 12;
			num +=  GetNumberOfSectionsCompleted();
		}


		FrontEnd.comp.whichpuzzlepack = storewhichpuzzlepack;
		
		
		return num;
	}

	
	/// <summary>
	/// Same count as pack 0 in GetNumberOfSectionsCompleted, but it does not depend on
	/// whichpuzzlepack; status 2 or more means completed.
	/// </summary>
	static public int GetNumberOfMainSectionsCompleted()
	{
		int num =  0;
		for  (int i=0;i<MAXMINIPUZZLES;i++)
		{
			if (MiniPuzzleStatus[i] >= 2) num++;
		}
		
		return num;
	}

	
	static public int GetNumberOfGachaPuzzlesCompleted()
	{
		int num =  0;
		// Always scans a fixed 587 entries, counting those equal to 1.
		for  (int i=0;i<587;i++)
		{
			if (GachaPuzzlesBeaten[i] == 1) num++;
		}
		
		return num;
	}


	/// <summary>
	/// The ifs are independent, but at most one index can match. An index with no branch, such as
	/// 6, returns 0. Pack 3 scans AfterDarkPuzzleStatus using MAXMINIPUZZLES as its length.
	/// </summary>
	static public int GetNumberOfSectionsCompleted()
	{
		int num =  0;
		if (FrontEnd.comp.whichpuzzlepack == 0)
		{

			for  (int i=0;i<MAXMINIPUZZLES;i++)
			{
				if (MiniPuzzleStatus[i] >= 2) num++;
			}

		}


		
		if (FrontEnd.comp.whichpuzzlepack == 1)
		{
			
			for  (int i=0;i<MAXSUMMERPUZZLES;i++)
			{
				if (SummerPuzzleStatus[i] >= 2) num++;
			}
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 2)
		{
			
			for  (int i=0;i<MAXWINTERPUZZLES;i++)
			{
				if (WinterPuzzleStatus[i] >= 2) num++;
			}
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 3)
		{
			
			for  (int i=0;i<MAXMINIPUZZLES;i++)
			{
				if (AfterDarkPuzzleStatus[i] >= 2) num++;
			}
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 4)
		{
			
			for  (int i=0;i<MAXPETSTOREPUZZLES;i++)
			{
				if (PetStorePuzzleStatus[i] >= 2) num++;
			}
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 5)
		{
			
			for  (int i=0;i<MAXRESTAURANTPUZZLES;i++)
			{
				if (RestaurantPuzzleStatus[i] >= 2) num++;
			}
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 7)
		{
			
			for  (int i=0;i<MAXHOMESWEETHOMEPUZZLES;i++)
			{
				if (HomeSweetHomePuzzleStatus[i] >= 2) num++;
			}
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 8)
		{
			
			for  (int i=0;i<MAXWILDANIMALSPUZZLES;i++)
			{
				if (WildAnimalsPuzzleStatus[i] >= 2) num++;
			}
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 9)
		{
			
			for  (int i=0;i<MAXTHEMEPARKPUZZLES;i++)
			{
				if (ThemeParkPuzzleStatus[i] >= 2) num++;
			}
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 10)
		{
			
			for  (int i=0;i<MAXONTHEBEACHPUZZLES;i++)
			{
				if (OnTheBeachPuzzleStatus[i] >= 2) num++;
			}
			
		}


		if (FrontEnd.comp.whichpuzzlepack == 11)
		{
			
			for  (int i=0;i<MAXNEWYORKPUZZLES;i++)
			{
				if (NewYorkPuzzleStatus[i] >= 2) num++;
			}
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 12)
		{
			
			for  (int i=0;i<MAXPARISPUZZLES;i++)
			{
				if (ParisPuzzleStatus[i] >= 2) num++;
			}
			
		}

		return num;
	}


	/// <summary>
	/// Counts any non-zero status, so every entry counted as completed (status 2 or more) is also
	/// counted here.
	/// </summary>
	static public int GetNumberOfSectionsStarted()
	{
		int num =  0;
		if (FrontEnd.comp.whichpuzzlepack == 0)
		{

			for  (int i=0;i<MAXMINIPUZZLES;i++)
			{
				if (MiniPuzzleStatus[i] != 0) num++;
			}

		}

		
		
		if (FrontEnd.comp.whichpuzzlepack == 1)
		{
			
			for  (int i=0;i<MAXSUMMERPUZZLES;i++)
			{
				if (SummerPuzzleStatus[i] != 0) num++;
			}
			
		}
		
		if (FrontEnd.comp.whichpuzzlepack == 2)
		{
			
			for  (int i=0;i<MAXWINTERPUZZLES;i++)
			{
				if (WinterPuzzleStatus[i] != 0) num++;
			}
			
		}
		
		if (FrontEnd.comp.whichpuzzlepack == 3)
		{
			
			for  (int i=0;i<MAXMINIPUZZLES;i++)
			{
				if (AfterDarkPuzzleStatus[i] != 0) num++;
			}
			
		}
		
		if (FrontEnd.comp.whichpuzzlepack == 4)
		{
			
			for  (int i=0;i<MAXPETSTOREPUZZLES;i++)
			{
				if (PetStorePuzzleStatus[i] != 0) num++;
			}
			
		}
		
		if (FrontEnd.comp.whichpuzzlepack == 5)
		{
			
			for  (int i=0;i<MAXRESTAURANTPUZZLES;i++)
			{
				if (RestaurantPuzzleStatus[i] != 0) num++;
			}
			
		}
		
		if (FrontEnd.comp.whichpuzzlepack == 7)
		{
			
			for  (int i=0;i<MAXHOMESWEETHOMEPUZZLES;i++)
			{
				if (HomeSweetHomePuzzleStatus[i] != 0) num++;
			}
			
		}
		
		if (FrontEnd.comp.whichpuzzlepack == 8)
		{
			
			for  (int i=0;i<MAXWILDANIMALSPUZZLES;i++)
			{
				if (WildAnimalsPuzzleStatus[i] != 0) num++;
			}
			
		}
		
		if (FrontEnd.comp.whichpuzzlepack == 9)
		{
			
			for  (int i=0;i<MAXTHEMEPARKPUZZLES;i++)
			{
				if (ThemeParkPuzzleStatus[i] != 0) num++;
			}
			
		}
		
		if (FrontEnd.comp.whichpuzzlepack == 10)
		{
			
			for  (int i=0;i<MAXONTHEBEACHPUZZLES;i++)
			{
				if (OnTheBeachPuzzleStatus[i] != 0) num++;
			}
			
		}
		
		
		if (FrontEnd.comp.whichpuzzlepack == 11)
		{
			
			for  (int i=0;i<MAXNEWYORKPUZZLES;i++)
			{
				if (NewYorkPuzzleStatus[i] != 0) num++;
			}
			
		}

		if (FrontEnd.comp.whichpuzzlepack == 12)
		{
			
			for  (int i=0;i<MAXPARISPUZZLES;i++)
			{
				if (ParisPuzzleStatus[i] != 0) num++;
			}
			
		}
		
		return num;
	}
	
	
	static public string getTimeString()
	{
		return makeatimestring(getMainTime());
	}


	/// <summary>
	/// Splits seconds into days, hours, minutes and seconds. For example, 90061 s gives 25 h 1 m 1
	/// s, which becomes 1 day and "01:01:01", prefixed by the localised day word.
	/// </summary>
	static public string makeatimestring(int totalTime)
	{

		int days = 0;
		int hours = totalTime/3600;
		int minutes = (totalTime % 3600)/60;
		int seconds = (totalTime % 3600) % 60;
		
		if (hours>=24)
		{
			days = hours / 24;
			hours %= 24;
		}
		
		string shours;
		if (hours<10)
			shours="0"+hours;
		else
			shours=hours.ToString();
		
		string sminutes;
		if (minutes<10)
			sminutes="0"+minutes;
		else
			sminutes=minutes.ToString();
		
		string sseconds;
		if (seconds<10)
			sseconds="0"+seconds;
		else
			sseconds=seconds.ToString();
		
		string retVal="";
		
		if (days==1) { retVal += days + " "+ Supersonic.TextHandler.GetString("dayMess"); }
		if (days>1) { retVal += days + " "+ Supersonic.TextHandler.GetString("daysMess"); }
		
		retVal+=""+shours+":"+sminutes+":"+sseconds+"";
		return retVal;
	
	}


	/// <summary>
	/// Drops whole hours, so 3725 s reads "02:05".
	/// </summary>
	static public string makeasmalltimestring(int totalTime)
	{

		int minutes = (totalTime % 3600)/60;
		int seconds = (totalTime % 3600) % 60;
	
		string sminutes;
		if (minutes<10)
			sminutes="0"+minutes;
		else
			sminutes=minutes.ToString();
		
		string sseconds;
		if (seconds<10)
			sseconds="0"+seconds;
		else
			sseconds=seconds.ToString();

		return ""+sminutes+":"+sseconds+"";
		
	}


	static public void setshowngdpr()
	{
		showngdpr = 1;
		NeedtoSave |= SAVESETTINGS;
	}


	static public void setshowbackgroundpic(int num)
	{
		showbackgroundpic = num;

	}
	
	static public void setShowHintPopup()
	{
		ShowHintPopup = 1;

	}
	
	static public void setShowGoldenGridPopup()
	{
		ShowGoldenGridPopup = 1;

	}
	

	/// <summary>
	/// Toggles between 0 and 1; any stored value above 1 wraps to 0.
	/// </summary>
	static public void AdvancePromoOrSocial()
	{
		int oldval = GetPromoOrSocial();
		oldval ++;
		if (oldval > 1) oldval = 0;
		SetPromoOrSocial(oldval);
	}

	static public void SetPromoOrSocial(int val)
	{
		PromoOrSocial = val;
		NeedtoSave |= SAVESETTINGS;		
	}

	static public void setstoredcontrolmethod(int val)
	{
		storedcontrolmode = val;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void Settouchedhintorgoldengrid()
	{
		touchedhintorgoldengrid = 1;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void Settouchedpausebutton()
	{
		touchedpausebutton = 1;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void Settouchedprogressbutton()
	{
		touchedprogressbutton = 1;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void Settouchedtimebutton()
	{
		touchedtimebutton = 1;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void Setgivenfreecoinsflag()
	{
		givenfreecoinsflag = 1;
		NeedtoSave |= SAVESETTINGS;
		
	}

	static public void Setpromotedalternatecontrolsflag()
	{
		promotedalternatecontrolsflag = 1;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	
	
	static public void Setshownnowplayafterdark()
	{
		shownnowplayafterdark = 1;
		NeedtoSave |= SAVESETTINGS;
		
	}

	static public void Setmapxscroll(int xscroll)
	{
		mapxscroll = xscroll;
		NeedtoSave |= SAVESETTINGS;
		
	}

	/// <summary>
	/// Styles 0–5 sit in a 3-wide grid of ticks: x is 0, 100 or 200, and the row is y 0 for styles
	/// below 3 and -100 otherwise, so style 4 is at (100, -100). Afterwards the swatches and grid
	/// are rebuilt, which needs Popup.comp and Grid.comp.
	/// </summary>
	static public void Setvisualstyle(int style)
	{
		visualstyle = style;
		NeedtoSave |= SAVESETTINGS;
		if (style == 0)
		{
			Popup.comp.styletick.localPositionX = 0f;
		}
		if (style == 1)
		{
			Popup.comp.styletick.localPositionX = 100f;
		}
		if (style == 2)
		{
			Popup.comp.styletick.localPositionX = 200f;
		}

		if (style == 3)
		{
			Popup.comp.styletick.localPositionX = 0f;
		}
		if (style == 4)
		{
			Popup.comp.styletick.localPositionX = 100f;
		}
		if (style == 5)
		{
			Popup.comp.styletick.localPositionX = 200f;
		}
		
		if (style < 3)
		{
			Popup.comp.styletick.localPositionY = 0f;
		} else
		{
			Popup.comp.styletick.localPositionY = -100f;
		}
		
		Grid.SetupColourSwatches();
		Grid.comp.AdjustVisualStyle();
	}

	
	static public void Sethintson(int onoff)
	{
		hintson = onoff;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	
	static public void Setlikedonfacebook(int onoff)
	{
		likedonfacebook = onoff;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void Setfollowedontwitter(int onoff)
	{
		followedontwitter = onoff;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void AddtolifetimeIAPvalue(int num)
	{
		// The first-purchase event fires only when the lifetime value was still 0 before this add.
		if (lifetimeIAPvalue == 0)
		{
			lifetimeIAPvalue +=num;
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_FIRST_PURCHASE);
		}
		else
		{
			lifetimeIAPvalue +=num;
		}
		NeedtoSave |= SAVESETTINGS;
		lastPurchasedIAPTier = num;
	}
	
	static public void SetSpecialOffer1LastDateOffered()
	{
		System.DateTime thisst = System.DateTime.Now;
		// Packs the date as a yyyymmdd integer; for example, month 3, day 7 gives year * 10000 +
		// 307.
		SpecialOffer1LastDateOffered = 10000*thisst.Year+100*thisst.Month+thisst.Day;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void SetSpecialOffer2LastDateOffered()
	{
		System.DateTime thisst = System.DateTime.Now;
		SpecialOffer2LastDateOffered = 10000*thisst.Year+100*thisst.Month+thisst.Day;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void SetSpecialOffer3LastDateOffered()
	{
		System.DateTime thisst = System.DateTime.Now;
		SpecialOffer3LastDateOffered = 10000*thisst.Year+100*thisst.Month+thisst.Day;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void SetSpecialOffer4LastDateOffered()
	{
		System.DateTime thisst = System.DateTime.Now;
		SpecialOffer4LastDateOffered = 10000*thisst.Year+100*thisst.Month+thisst.Day;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void SetSpecialOfferTimeStamp(int num)
	{
		// Stores a deadline in GetTimeStamp's seconds, num seconds from now.
		SpecialOfferTimeStamp = GetTimeStamp()+num;
		NeedtoSave |= SAVESETTINGS;
		
	}
	
	static public void SwitchOffSpecialOffer()
	{
		CoinsOnSpecialOffer = 0;
		TokensOnSpecialOffer = 0;
		NeedtoSave |= SAVESETTINGS;
	}


	static public void SpendCoins(int num)
	{		
		TotalCoinsSpent +=num;
		SetCoins(Coins - num);
	}

	static public void SetCoins(int num)
	{
		// A lower balance moves the displayed counter straight down to it, while a higher one
		// leaves coinsshowing as it is. IncreaseCoins relies on this to show the old total first.
		if (num < Coins) SetCoinsShowing(num);
		Coins = num;
		NeedtoSave |= SAVESETTINGS;
		Info.comp.UpDateVCText();
	}

	static public int getCoinsShowing() { return coinsshowing; }
	static public void SetCoinsShowing(int num)
	{
		coinsshowing = num;
	}

	static public void SetNumTimesShownDoublerAdvert(int num)
	{
		NumTimesShownDoublerAdvert = num;
		NeedtoSave |= SAVESETTINGS;
	}

	static public void GiveTokens(int num)
	{
		// OldTokensBeforeReward is kept no higher than the new balance, which matters when num is
		// negative.
		OldTokensBeforeReward = Tokens;
		LastTokenReward = num;
		RewardedTokens += num;
		SetTokens((Tokens+num));
		if (OldTokensBeforeReward > Tokens) OldTokensBeforeReward = Tokens;
	}

	static public void AddToTapjoyTokensAwarded(int num)
	{			
		tapjoytokensawarded +=num;
		NeedtoSave |= SAVESETTINGS;
	}

	static public void SetTokens(int num)
	{

		Tokens = num;
		// Below the regeneration cap, the next token time is recalculated and saved.
		if (num < MaxRegenTokens)
		{
			CalcNewTokenTime();	
			SetMainTimeSave();
		}
		NeedtoSave |= SAVESETTINGS;
		Info.comp.UpDateTokenText();
		
		// Below 10 tokens, all pending notifications are cancelled and one reminder is scheduled,
		// then the standard set is added back. The delay is counted in hours despite the
		// variable's name: 1, plus SAVE_MAINTIME minus the current hour (hours before 7 counted as
		// hour + 24) when the hour is at or past MAXACHIEVEMENTS or before 7.
		if (Tokens < 10)
		{
			LocalNotifications.instance.CancelAll();
			
			// Let's work out if there's a comfortable time to continue overnight
			int pingintimesecs = 1;
			System.DateTime currentdatetime = System.DateTime.Now;
			int currenthour = currentdatetime.Hour;
			if ((currenthour >= MAXACHIEVEMENTS) || (currenthour < 7))
			{
				if (currenthour < 7)
					currenthour +=24;
				int theinterval = SAVE_MAINTIME - currenthour;
				pingintimesecs += theinterval;
			}
			
			LocalNotifications.instance.CreateNew(pingintimesecs*60*60, Supersonic.TextHandler.GetString("PClocalnotificationnagtokensMess"));
			SetupStandardLocalNotifications();
			
		}

	}


	static public void SetNumFreeTokensLeftForWatchingAdverts(int num)
	{
		NumFreeTokensLeftForWatchingAds = num;
		NeedtoSave |= SAVESETTINGS;
	}

	static public void SetNumFreeCoinsLeftForWatchingAdverts(int num)
	{
		NumFreeCoinsLeftForWatchingAds = num;
		NeedtoSave |= SAVESETTINGS;
	}

	static public void SetAdvertsWatchedCount(int num)
	{
		AdvertsWatchedCount = num;
		NeedtoSave |= SAVESETTINGS;

	}

	static public void SetVideoAdvertStartPoint(int num)
	{
		VideoAdvertStartPoint = num;
		NeedtoSave |= SAVESETTINGS;
		
	}

	static public void SetNumNumFacebookPosts(int num)
	{
		NumFacebookPosts = num;
		NeedtoSave |= SAVESETTINGS;
		
	}

	static public void SetNumTwitterTweets(int num)
	{
		NumTwitterTweets = num;
		NeedtoSave |= SAVESETTINGS;
		
	}

	static public void SetLastTapjoyAmount(int num)
	{
		LastTapjoyAmount = num;
		NeedtoSave |= SAVESETTINGS;
		
	}

	static public void SetAskedAboutNotifications()
	{
		AskedAboutNotifications = 1;
		NeedtoSave |= SAVESETTINGS;
		
	}

	static public void SetCoinDoubler()
	{
		CoinDoubler = 1;
		NeedtoSave |= SAVESETTINGS;
		
	}

	static public void SetNoAdverts()
	{
		NoAdverts = 1;
		NeedtoSave |= SAVESETTINGS;
		
	}



	static public void SetLastPlayDate(int num)
	{
		NeedtoSave |= SAVESETTINGS;
		LastPlayDate = num;
	}

	static public void SetTodaysDayNum(int num)
	{
		NeedtoSave |= SAVESETTINGS;
		// Clamps to the range 0..5.
		if (num > 5) num = 5;
		if (num < 0) num = 0;
		TodaysDayNum = num;
	}


	static public void SetMusicAndSfxVolume()
	{
		NeedtoSave |= SAVESETTINGS;
	}

	static public int GetAchievementWon(int whichachievement)
	{
		return AchievementsWon[whichachievement];
	}

	static public void SetAchievementWon(int whichachievement)
	{
		// Recorded only the first time, so repeat calls leave LastAchievementWon unchanged.
		if (AchievementsWon[whichachievement]==0)
		{
			NeedtoSave |= SAVE_ACHIEVEMENTS;
			AchievementsWon[whichachievement]=1;
			LastAchievementWon = whichachievement;
		}
	}
	
	static public int GetHasPlayerBeatenQuests(int questnum)
	{
		return HasPlayerBeatenQuests[questnum];
	}

	static public void SetHasBeatenQuest(int qnum, int status)
	{
		// A quest's status can be overwritten until it equals SAVEEVERYTHING, after which it no
		// longer changes.
		if (HasPlayerBeatenQuests[qnum] != SAVEEVERYTHING)
		{
			NeedtoSave |= SAVE_QUESTS;
			HasPlayerBeatenQuests[qnum] = status;
			LastQuestBeaten = qnum;
		}
	}

	static public int GetDoesPlayerOwnTrophy(int trophynum)
	{
		return DoesPlayerOwnTrophies[trophynum];
	}
	
	static public void SetPlayerOwnsTrophy(int tnum)
	{
		// Set only once; repeat calls leave LastTrophyFound unchanged.
		if (DoesPlayerOwnTrophies[tnum]==0)
		{
			NeedtoSave |= SAVE_TROPHIES;
			DoesPlayerOwnTrophies[tnum]=1;
			LastTrophyFound = tnum;
		}
	}
	
	static public bool allStandardWordsFound()
	{
		// Always returns false, so seeIfWholePuzzleFinished also always returns false.
		return false;
	}
	

	
	static public bool seeIfWholePuzzleFinished()
	{

		if (allStandardWordsFound() == false) return false;
		return true;
	}


	static public int GetTimeStamp()
	{
		//Get time in seconds
		System.DateTime thisday = System.DateTime.Now;
		// Seconds from the start of the year, with DayOfYear counted from 1, so midnight on the
		// first day gives 86400 and the count starts over each new year.
		return (thisday.DayOfYear*24*60*60) + (thisday.TimeOfDay.Hours*60*60) + (thisday.TimeOfDay.Minutes*60) + (thisday.TimeOfDay.Seconds);
	}
	

	/// <summary>
	/// The getter reads only the latest of the four flags; the setter sets all four.
	/// </summary>
	static public bool GetNoMoreRateThisApp() { return NoMoreRateThisAppv2point1 == 1; }
	
	static public void SetNoMoreRateThisApp()
	{
		NoMoreRateThisApp = 1;
		NoMoreRateThisAppv1point4 = 1;
		NoMoreRateThisAppv1point6 = 1;
		NoMoreRateThisAppv2point1 = 1;
		NeedtoSave |= SAVESETTINGS;
	}


	static public void LogCoinsPurchase(int num)
	{
		TotalCoinsPurchased +=num;
		// Uses the same first-purchase check as AddtolifetimeIAPvalue but does not change
		// lifetimeIAPvalue itself.
		if (lifetimeIAPvalue == 0)
		{
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_FIRST_PURCHASE);
		}
		System.DateTime thisst = System.DateTime.Now;
		DateOfLastCoinsPurchase = 10000*thisst.Year+100*thisst.Month+thisst.Day;
		NeedtoSave |= SAVESETTINGS;
	}
	static public void LogTokensPurchase(int num)
	{
		TotalTokensPurchased +=num;
		if (lifetimeIAPvalue == 0)
		{
			Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_FIRST_PURCHASE);
		}
		System.DateTime thisst = System.DateTime.Now;
		DateOfLastTokensPurchase = 10000*thisst.Year+100*thisst.Month+thisst.Day;
		NeedtoSave |= SAVESETTINGS;
	}
	
	static public void IncreaseTotalRVsWatched()
	{
		totalRVsWatched ++;
		NeedtoSave |= SAVESETTINGS;
	}
	
	static public void IncreaseTotalDaysPlayed()
	{
		totaldaysplayed++;
		NeedtoSave |= SAVESETTINGS;
	}


	static public void IncreaseCoins(int amountToAdd)
	{
		int startCoins = GetCoins();
		
		// The display starts from the old balance so it can count up to the new one.
		coinsshowing = startCoins;
		
		// The doubler applies before anything is recorded, so a 50-coin reward is logged and shown
		// as 100.
		if (CoinDoubler == 1) amountToAdd *= 2;
		
		lastCoinsReward = amountToAdd;
		lastCoinsRewardshowtime = 5.0f;
		TotalCoinsWon += amountToAdd;
		SetCoins(startCoins+amountToAdd);
		Quests.comp.EventHappened(Quests.questType.EARNXCOINS);
	}

	static public int getlastCoinsReward() { return lastCoinsReward; }
	static public float getlastCoinsRewardshowtime() { return lastCoinsRewardshowtime; }
	static public void setlastCoinsRewardshowtime(float tt) { lastCoinsRewardshowtime = tt; }


}
