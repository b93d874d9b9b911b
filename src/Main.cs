/*
 * Starts the game's services and grants rewards when a rewarded video finishes. Start subscribes
 * to Tapjoy currency updates and launches coroutines that wait for the social-gaming and Tapjoy
 * managers to exist before initialising them. It also routes video completions to OnVideoAdPlayed
 * and fills the static more-games config with a language. OnVideoAdPlayed reads the static reward
 * flags, takes one reward path and resets them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Prime31;
using UnityEngine.Networking;

public class Main : MonoBehaviour
{
    /// <summary>
    /// OnVideoAdPlayed reads and clears these to decide what a finished video grants.
    /// dailyrewardedad takes precedence over rewardscreenrewardedad, which takes precedence over
    /// the token and coin paths.
    /// </summary>
    public static bool rewardscreenrewardedad;
    public static int rewardscreenrewardedadTokensToGive;
	public static Common.MoreGames.Config MGconfig;
	public static bool rewardthisad;
	public static bool dailyrewardedad;




    void Start()
    {
        Application.targetFrameRate = 60;
        // A positive balance is added to local tokens and saved before the same amount is spent
        // through TJManager.
        TJSystem.onCurrencyBalanceReceived += ((success, s, amount) =>
        {
            if (success && amount > 0) {
                PlayerProgress.AddToTapjoyTokensAwarded(amount);
                PlayerProgress.SetTokens(PlayerProgress.GetTokens() + amount);
                PlayerProgress.ForcePrefsSave();
                TJManager.system.SpendCurrency(amount);
            }
        });

        StartCoroutine(VungleInit());
        StartCoroutine(SocialGamingInit());
        StartCoroutine(TapJoyInit());
        Ads.instance.SetVideoOnCompleteAction(OnVideoAdPlayed);

        Facebook.Unity.FB.Init();

        // Both reset flags are the inverse of this bundle id check, so they are true unless the id
        // contains that prefix.
        bool discountAmazonRvs = AndroidUtils.bundleid.Contains("com.valterix");
        bool resetAttributionOnAmazon = !discountAmazonRvs;
        bool resetAttributionOnOther = !discountAmazonRvs;
        Common.AF.Instance.Init(resetAttributionOnAmazon, resetAttributionOnOther);

        MGconfig = new Common.MoreGames.Config();
        MGconfig.gameId = "wbpc";
        string languageSetting = Application.systemLanguage.ToString().ToUpper();

        // Only six languages are recognised by their upper-cased name; any other, such as
        // Japanese, falls back to English.
        bool foundLanguage = false;
        if (languageSetting == "FRENCH") {
            MGconfig.language = SystemLanguage.French;
            foundLanguage = true;
        }
        if (languageSetting == "GERMAN") {
            MGconfig.language = SystemLanguage.German;
            foundLanguage = true;
        }
        if (languageSetting == "ITALIAN") {
            MGconfig.language = SystemLanguage.Italian;
            foundLanguage = true;
        }
        if (languageSetting == "SPANISH") {
            MGconfig.language = SystemLanguage.Spanish;
            foundLanguage = true;
        }
        if (languageSetting == "PORTUGUESE") {
            MGconfig.language = SystemLanguage.Portuguese;
            foundLanguage = true;
        }
        if (languageSetting == "RUSSIAN") {
            MGconfig.language = SystemLanguage.Russian;
            foundLanguage = true;
        }
        if (foundLanguage == false) {
            MGconfig.language = SystemLanguage.English;
        }
        MGconfig.live = true;


    }

    IEnumerator SocialGamingInit()
    {
        // Polls once per frame until the manager singleton exists, so initialisation works
        // whatever order the objects start in.
        while (SocialGamingManager.system == null)
            yield return null;

        SocialGamingManager.system.Init();
    }

    IEnumerator TapJoyInit()
    {

        while (TJManager.system == null)
            yield return null;

        TJManager.system.SetUserConsent(true);
        TJManager.system.Init();
        // The balance request waits until initialisation is done; the handler subscribed in Start
        // credits any positive amount it receives.
        while (!TJManager.system.isInitialised)
            yield return null;
        TJManager.system.RequestCurrencyBalance(null);

    }

    IEnumerator VungleInit()
    {
        yield return null;
    }

	void OnAmazonAdPlayed()
	{
		Debug.Log("Interstitial action give reward");
		Example.comp.advertTime = 1f;
		Example.comp.showingFlurryFullscreenCompletedFlag = true;




	}

    void OnVideoAdPlayed()
    {

        PlayerProgress.IncreaseTotalRVsWatched();
        
        Example.comp.showingFlurryFullscreenCompletedFlag = true;
        
        if (dailyrewardedad) {
            // Ten iterations with two GenerateACoin calls each spawn twenty coins before
            // ActuallyGiveDailyRewards runs with 2.
            for (int i = 0; i < 10; i++) {
                Tutorials.comp.GenerateACoin(0f, 112f, 0);
                Tutorials.comp.GenerateACoin(0f, 112f, 1);
            }
            
            Example.comp.ActuallyGiveDailyRewards(2);

            dailyrewardedad = false;
            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_DOUBLE_DAILY_REWARD_AD_WATCHED);

        } else {
            if (rewardscreenrewardedad) {
                PlayerProgress.GiveTokens(rewardscreenrewardedadTokensToGive);
                rewardscreenrewardedad = false;
                Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDSCREENREWARDED_AD_WATCHED);
                for (int i = 0; i < rewardscreenrewardedadTokensToGive; i++) {
                    Tutorials.comp.GenerateACoin(0f, 180f, 1);
                }

            } else {
                if (Popup.comp.tokensforad == true) {
                    // The token path fires only when the count exactly equals the required number.
                    // Example: with 3 needed and 2 stored, the count becomes 3, so the token is
                    // granted and the count resets to 0. With 0 stored it becomes 1, which is
                    // saved.
                    int advertsleft = PlayerProgress.GetAdvertsWatchedCount();
                    advertsleft ++;
                    if (advertsleft == PlayerProgress.GetAdvertsNeededToGetAToken()) {//Get free token from adverts if adverts needed to get a token has been reached
                        // When rewardthisad is false, this records the open-puzzle event instead
                        // of granting a token. It is set back to true afterwards, so it affects
                        // one video only.
                        if (rewardthisad == true) {
                            PlayerProgress.GiveTokens(1);
                            Tutorials.comp.GenerateACoin(0f, -320f, 1);

                            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);

                        } else {
                            Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_OPEN_PUZZLE_FOR_AD);
                        }
                        // Reduces the free-token allowance by one each time the threshold is
                        // reached, whether or not the token was given.
                        PlayerProgress.SetNumFreeTokensLeftForWatchingAdverts(PlayerProgress.GetNumFreeTokensFromWatchingAd() - 1);
                        advertsleft = 0;
                        rewardthisad = true;
                        dailyrewardedad = false;
                    } 
                
                    PlayerProgress.SetAdvertsWatchedCount(advertsleft);

                } else {
                    if (rewardthisad == true) {
                        // Each video on the coin path counts against the free-coin allowance and
                        // grants 250 coins unless rewardthisad is false.
                        PlayerProgress.SetCoins(PlayerProgress.GetCoins() + 250);

                        //Generate one coin when using the video
                        Tutorials.comp.GenerateACoin(0f, 0f, 0);

                        Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_NEW_REWARDED_AD_WATCHED);

                    } else {
                        Example.comp.setUpFlurryAnalyticsEvent(Example.flurryEvent.FE_OPEN_PUZZLE_FOR_AD);
                    }
                    PlayerProgress.SetNumFreeCoinsLeftForWatchingAdverts(PlayerProgress.GetNumFreeCoinsFromWatchingAd() - 1);
                    rewardthisad = true;
                    dailyrewardedad = false;
                } //End else
            }
        }
    
    }

} // End class Main
