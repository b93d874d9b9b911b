/*
 * Rotates interstitial ads across providers, choosing the next one from per-player settings and
 * keeping ads requested in the background. Start picks a random starting position and launches a
 * coroutine that asks Chartboost, Amazon and Tapjoy to load an ad. The first check runs after two
 * seconds and then every 35. ShowAnInterstitialAd calls SetNextAdToPlay, which moves the shared
 * nextAdToPlay cursor to a provider with a ready ad, then shows it through that provider's
 * manager. The completion callback runs the action from SetInterstitialOnCompleteAction and
 * repeats the load check so a replacement is requested.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class InterstitialCascade : MonoBehaviour
{
    public static InterstitialCascade instance { get; private set; }

    /// <summary>
    /// Numeric order defines the rotation: Facebook is 1 through AdMob at 7. Start sits before the
    /// first provider, and End is the wrap point that sends the cursor back to Facebook. The
    /// weighted path in SetNextAdToPlay matches providers by these same numbers.
    /// </summary>
    private enum InterstitialAdProviderState
    {
        Start = 0,
        Facebook,
        Chartboost,
        Tapjoy,
        Amazon,
        InMobi,
        AppLovin,
        AdMob,
        End
    };

    /// <summary>
    /// Invoked after a shown interstitial finishes; null means nothing runs.
    /// SetInterstitialOnCompleteAction replaces it rather than adding to it.
    /// </summary>
    Action interstitialAdPlayed;

    //facebook interstitial
    private string FBPlacementID;
    //tapjoy interstitial
    private string TJPlacementID;
    
    /// <summary>
    /// Holds the provider chosen last time; each search starts from the provider after it, so the
    /// one just shown is tried last.
    /// </summary>
    private InterstitialAdProviderState nextAdToPlay;

    /// <summary>
    /// Seconds before the next availability check: 2 for the first check, then 35 for every later
    /// one.
    /// </summary>
    private float monitorTimeLength;

    // Use this for initialization
    void Awake()
    {
        instance = this;

        FBPlacementID = "YOUR_FACEBOOK_PLACEMENT_ID";

        // TapjoyCompleteAction(string) compares its result against this value, which equals the
        // placement name used for requests and shows.
        TJPlacementID = "Interstitials Android";
    }

    // Use this for initialization
    void Start()
    {
        UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
        // Int Range excludes the upper bound, giving 0 to 7, which is Start or any provider; from
        // Start the first search begins at Facebook.
        int startAd = UnityEngine.Random.Range(0,8);
        nextAdToPlay = (InterstitialAdProviderState)startAd;
        monitorTimeLength = 2f;
        StartCoroutine(MonitorInterstitialAdAvailabilty());
    }

    private IEnumerator MonitorInterstitialAdAvailabilty()
    {
        while (true) {
            yield return new WaitForSeconds(monitorTimeLength);
            CheckInterstitialAdProviderStatus();
            monitorTimeLength = 35;
        }
    }

    /// <summary>
    /// Only Chartboost, Amazon and Tapjoy are preloaded. A request is made only when the manager
    /// exists, the player's setting is nonzero, no ad is loaded and no load is in flight, so
    /// repeated calls don't stack requests.
    /// </summary>
    void CheckInterstitialAdProviderStatus()
    {
        if (CBManager.system != null && PlayerProgress.GetChartboostInterstitialOn() != 0) {
            if (!CBManager.system.IsInterstitialCached("MainMenu"))
                if (!CBManager.system.isCachingInterstitial)
                    CBManager.system.CacheInterstitial("MainMenu", null);
        }

        if (AMAManager.system != null && PlayerProgress.GetAmazonInterstitialOn() != 0) {
            if (!AMAManager.system.IsInterstitialLoaded())
                if (!AMAManager.system.isLoadingInterstitial)
                    AMAManager.system.LoadInterstitial(null);
        }

        if (TJManager.system != null && PlayerProgress.GetTapjoyInterstitialOn() != 0) {
            if (!TJManager.system.IsPlacementAvailable("Interstitials Android"))
                if (!TJManager.system.isRequestingPlacement)
                    TJManager.system.RequestPlacement("Interstitials Android", null);
        }
    }

    /// <summary>
    /// Moves nextAdToPlay to a provider with a ready ad and returns true, or returns false when
    /// none is ready. Settings of 0 or 1 use plain rotation, while any setting above 1 turns every
    /// setting into a priority level.
    /// </summary>
    bool SetNextAdToPlay()
    {
        //If this player has an abnormally high interstitial serve setting for any provider then ordering must
        //be a random rotation of all available providers
        int faceBookside = PlayerProgress.GetFacebookInterstitialOn();
        int chartBoostside = PlayerProgress.GetChartboostInterstitialOn();
        int amazonside = PlayerProgress.GetAmazonInterstitialOn();
        int inMobiside = PlayerProgress.GetInMobiInterstitialOn();
        int appLovinside = PlayerProgress.GetAppLovinInterstitialOn();
        int tapjoyside = PlayerProgress.GetTapjoyInterstitialOn();
        int adMobside = PlayerProgress.GetAdMobInterstitialOn();

        bool NewCacadeSystem = false;
        if (faceBookside > 1 || chartBoostside > 1 || amazonside > 1 ||
            inMobiside > 1 || appLovinside > 1 || tapjoyside > 1 || adMobside > 1) {
            NewCacadeSystem = true;
        }

        if (!NewCacadeSystem) {
            // Eight steps cover all seven providers. Example: from Chartboost the loop tries
            // Tapjoy, Amazon, InMobi, AppLovin, AdMob, Facebook, Chartboost, then Tapjoy again.
            for (int i = 0; i < 8; i++) {
                nextAdToPlay = (InterstitialAdProviderState)((int)(nextAdToPlay) + 1);
                if (nextAdToPlay == InterstitialAdProviderState.End) {
                    nextAdToPlay = InterstitialAdProviderState.Facebook;
                }
                if (IsAdAvailable(nextAdToPlay)) {
                    return true;
                }
            }
        } else {
            bool foundAd = false;
            // Decremented before use, so levels 7 down to 1 are tried in turn and the loop ends at
            // 0. A setting of 0 or above 7 matches no level.
            int playLimit = 8;
            while (!foundAd) {
                playLimit--;
                if (playLimit > 0) {
                    //loop backwards from 7 till 1
                    //when a setting == loop number check to see if associated ad system has an ad ready
                    //if the setting has no ad but we are looking to show it check the next one- should do a full rotation of all settings if need be.

                    bool chartboostSla = false;
                    bool faceBookSla = false;
                    bool amazonSla = false;
                    bool inMobiSla = false;
                    bool appLovinSla = false;
                    bool tapjoySla = false;
                    bool adMobSla = false;

                    // Each index i equals a provider's enum value, so this marks the providers
                    // whose setting equals the current level and that have an ad ready.
                    for (int i = 0; i < 8; i++) {
                        if (i == 2 && chartBoostside == playLimit && IsAdAvailable(InterstitialAdProviderState.Chartboost)) {
                            chartboostSla = true;
                        }
                        if (i == 1 && faceBookside == playLimit && IsAdAvailable(InterstitialAdProviderState.Facebook)) {
                            faceBookSla = true;
                        }
                        if (i == 4 && amazonside == playLimit && IsAdAvailable(InterstitialAdProviderState.Amazon)) {
                            amazonSla = true;
                        }
                        if (i == 5 && inMobiside == playLimit && IsAdAvailable(InterstitialAdProviderState.InMobi)) {
                            inMobiSla = true;
                        }
                        if (i == 6 && appLovinside == playLimit && IsAdAvailable(InterstitialAdProviderState.AppLovin)) {
                            appLovinSla = true;
                        }
                        if (i == 3 && tapjoyside == playLimit && IsAdAvailable(InterstitialAdProviderState.Tapjoy)) {
                            tapjoySla = true;
                        }
                        if (i == 7 && adMobside == playLimit && IsAdAvailable(InterstitialAdProviderState.AdMob)) {
                            adMobSla = true;
                        }
                    }

                    // Restored below when nothing at this level matches, so the next, lower level
                    // starts from the same place.
                    InterstitialAdProviderState startNextAdToPlay = nextAdToPlay;
                    // Seven steps visit each provider once, ending at the start. Example: with
                    // Chartboost and Tapjoy both at level 3 and ready, and the cursor on
                    // Chartboost, the first step reaches Tapjoy and returns. The next call,
                    // starting from Tapjoy, passes Amazon through Facebook and returns at
                    // Chartboost. Equal-level providers therefore alternate, and a lower level is
                    // used only when no provider at the higher level has an ad.
                    for (int i = 1; i < 8; i++) {
                        nextAdToPlay = (InterstitialAdProviderState)((int)(nextAdToPlay) + 1);
                        if (nextAdToPlay == InterstitialAdProviderState.End) {
                            nextAdToPlay = InterstitialAdProviderState.Facebook;
                        }

                        if (nextAdToPlay == InterstitialAdProviderState.Chartboost && chartboostSla) {
                            return true;
                        }
                        if (nextAdToPlay == InterstitialAdProviderState.Facebook && faceBookSla) {
                            return true;
                        }
                        if (nextAdToPlay == InterstitialAdProviderState.Amazon && amazonSla) {
                            return true;
                        }
                        if (nextAdToPlay == InterstitialAdProviderState.InMobi && inMobiSla) {
                            return true;
                        }
                        if (nextAdToPlay == InterstitialAdProviderState.AppLovin && appLovinSla) {
                            return true;
                        }
                        if (nextAdToPlay == InterstitialAdProviderState.Tapjoy && tapjoySla) {
                            return true;
                        }
                        if (nextAdToPlay == InterstitialAdProviderState.AdMob && adMobSla) {
                            return true;
                        }
                    }
                    nextAdToPlay = startNextAdToPlay;

                } else {
                    foundAd = true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Only Chartboost, Amazon and Tapjoy can report true, and each needs its manager present and
    /// its setting nonzero. Any other provider matches no case and stays false, so the rotation
    /// passes over it.
    /// </summary>
    bool IsAdAvailable(InterstitialAdProviderState adProvider)
    {
        bool adAvailable = false;

        // Check add provider is on in settings
        switch (adProvider)
        {

            case InterstitialAdProviderState.Chartboost:
                if (CBManager.system != null && PlayerProgress.GetChartboostInterstitialOn() != 0) {
                    if (CBManager.system.IsInterstitialCached("MainMenu"))
                        adAvailable = true;
                }
                break;

            case InterstitialAdProviderState.Amazon:
                if (AMAManager.system != null && PlayerProgress.GetAmazonInterstitialOn() != 0) {
                    if (AMAManager.system.IsInterstitialLoaded())
                        adAvailable = true;
                }
                break;
            case InterstitialAdProviderState.Tapjoy:
                if (TJManager.system != null && PlayerProgress.GetTapjoyInterstitialOn() != 0) {
                    if (TJManager.system.IsPlacementAvailable("Interstitials Android"))
                        adAvailable = true;
                }
                break;
        } //End switch
        return adAvailable;
    }

    //-------------------------------------------------------
    //------------------ Public ----------------------

    public void SetInterstitialOnCompleteAction(Action action)
    {
        interstitialAdPlayed = action;
    }

    /// <summary>
    /// Uses the same rules as IsAdAvailable but doesn't move the cursor, so it can be called before
    /// ShowAnInterstitialAd without changing the rotation.
    /// </summary>
    public bool IsAnInterstitialAdAvailable()
    {
        if (CBManager.system != null && PlayerProgress.GetChartboostInterstitialOn() != 0) {
            if (CBManager.system.IsInterstitialCached("MainMenu"))
                return true;
        }
        if (AMAManager.system != null && PlayerProgress.GetAmazonInterstitialOn() != 0) {
            if (AMAManager.system.IsInterstitialLoaded())
                return true;
        }
        if (TJManager.system != null && PlayerProgress.GetTapjoyInterstitialOn() != 0) {
            if (TJManager.system.IsPlacementAvailable("Interstitials Android"))
                return true;
        }
        return false;
    }

    public bool ShowAnInterstitialAd()
    {

        // SetNextAdToPlay returns true only for Chartboost, Amazon or Tapjoy after IsAdAvailable
        // found the manager present, so this switch covers every possible choice. True means a
        // show call was made, not that the ad finished.
        if (SetNextAdToPlay()) {

            //Show the ad.
            switch (nextAdToPlay) {
                case InterstitialAdProviderState.Amazon:
                    AMAManager.system.ShowInterstitial(AMACompleteAction);
                    break;
                case InterstitialAdProviderState.Chartboost:
                    CBManager.system.ShowInterstitial("MainMenu", CBCompleteAction);
                    break;
                case InterstitialAdProviderState.Tapjoy:
                    TJManager.system.ShowPlacement("Interstitials Android", TapjoyCompleteAction);
                    break;
            } // End switch
            return true;
        }

        return false;
    }

    //-------------------------------------------------------
    //------------------- Callbacks -------------------------
    //-------------------------------------------------------

    void AMACompleteAction()
    {
        // Runs the caller's action, then repeats the load check so the provider that just played
        // requests its next ad before the 35-second timer.
        if (interstitialAdPlayed != null)
            interstitialAdPlayed();

        CheckInterstitialAdProviderStatus();
    }
    void CBCompleteAction()
    {
        if (interstitialAdPlayed != null)
            interstitialAdPlayed();

        CheckInterstitialAdProviderStatus();
    }
    void FBCompleteAction()
    {
        if (interstitialAdPlayed != null)
            interstitialAdPlayed();

        CheckInterstitialAdProviderStatus();
    }
    void InMobiCompleteAction()
    {
        if (interstitialAdPlayed != null)
            interstitialAdPlayed();

        CheckInterstitialAdProviderStatus();
    }
    void AppLovinCompleteAction()
    {
        if (interstitialAdPlayed != null)
            interstitialAdPlayed();

        CheckInterstitialAdProviderStatus();
    }
    void TapjoyCompleteAction()
    {
        if (interstitialAdPlayed != null)
            interstitialAdPlayed();

        CheckInterstitialAdProviderStatus();
    }
    void TapjoyCompleteAction(string result)
    {
        // Only a result equal to the placement ID counts as a played ad; any other result still
        // triggers the load check.
        if (result == TJPlacementID) {
            if (interstitialAdPlayed != null)
                interstitialAdPlayed();
        }

        CheckInterstitialAdProviderStatus();
    }
    void AdMobCompleteAction()
    {
        if (interstitialAdPlayed != null)
            interstitialAdPlayed();

        CheckInterstitialAdProviderStatus();
    }
} // End class InterstitialCascade monobehaviour
