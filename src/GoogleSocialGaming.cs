/*
 * Connects the social gaming interface to Google Play Games through the Prime31 plugin. Aliases
 * become Google ids through GoogleSocialGamingLookUpData, where "error" means no mapping, and
 * every action checks the plugin's signed-in state first. Init attaches the authentication
 * handlers and signs in with fromBoot set, so the handlers can tell the boot sign-in from a later
 * one started by the popup or by regaining focus.
 */
using UnityEngine;
using System;
using Prime31;
using UnityEngine.UI;

public class GoogleSocialGaming : SocialGamingSystem {
  //------------------------
  public override bool IsAvailable() {
    // Available and authenticated are the same test here: the plugin's signed-in state.
    return Ok();
  }

  public override bool IsAuthenticated() {
    return Ok();
  }

  public override bool EnableAchievementBanner() {
    return false;
	}
	
	public override bool ShowLeaderboard(string id, SocialGaming.LeaderboardTimeScope timeScope) {
    if(Ok())
		{
      string leaderboardID = GoogleSocialGamingLookUpData.instance.GetLeaderBoardGoogleID(id);
      // The lookup's "error" sentinel means no leaderboard is mapped for the alias, so nothing is
      // shown.
      if (leaderboardID != "error")
      {
        Prime31.PlayGameServices.showLeaderboard(leaderboardID);
        return true;
      }
      else
        return false;

    }
    else
      return false;
	}
	
	public override bool ShowAchievements() {
    if(Ok())
		{
			Prime31.PlayGameServices.showAchievements();
      return true;
		}
    else
      return false;
	}

  //------------------------
  public override bool GetPlayers(string[] playerIds, Action<bool, string, SocialGaming.PlayerList> action) {
    return false;
	}
	
	public override bool GetPlayerPhoto(string playerId, Action<bool, string, Texture2D> action) {
    return false;
	}

  //------------------------
  public override bool GetScores(string id, SocialGaming.LeaderboardTimeScope timeScope, bool friendsOnly, int start, int end, Action<bool, string, SocialGaming.ScoreList> action) {
    return false;
	}

	public override bool ReportScore(string id, long score, ulong context) {
    if(Ok())
    {
     string leaderboardID = GoogleSocialGamingLookUpData.instance.GetLeaderBoardGoogleID(id);
      if (leaderboardID != "error")
      {
        // Submitted with empty metadata; the context argument is not sent.
        Prime31.PlayGameServices.submitScore(leaderboardID, score, "");
        return true;
      }
      else
      {
        return false;
      }
    }
    else
      return false;
	}


	public override bool ReportAchievement(string id, float percent) {
    if(Ok())
		{
      string achievementID = GoogleSocialGamingLookUpData.instance.GetAchievementGoogleID(id);
      // Percent is used as a step count. Example: percent 7.9 truncates to 7; with a local value
      // of 3 and 5 steps online, 2 steps are added and the local value becomes 7. An id missing
      // from the online metadata gives 1000, which blocks the increment for any percent up to 100.
      int alreadyReported = GoogleSocialGamingLookUpData.instance.GetAchievementCurrentValueOnline(achievementID);
      if (achievementID != "error")
      {
        int current = GoogleSocialGamingLookUpData.instance.GetAchievementCurrentValue(id);
        int amount = ((int)percent - Math.Max(current, alreadyReported));

        // The local value is stored even when no increment is sent.
        GoogleSocialGamingLookUpData.instance.SetAchievementCurrentValue(id, (int)percent);

        if (alreadyReported < percent)
        {
          Prime31.PlayGameServices.incrementAchievement(achievementID, amount);
        }

        return true;
      }
      else
      {
        return false;
      }
		}
    else
      return false;
	}

  //------------------------
  protected override void Init(SocialGamingManager.Settings settings) {
    Prime31.GPGManager.authenticationSucceededEvent += authenticationSucceededEvent;
    Prime31.GPGManager.authenticationFailedEvent += authenticationFailedEvent;
    // fromBoot marks this sign-in as the boot attempt, so the result handlers skip the popup logic
    // once.
    AndroidUtils.fromBoot = true;
    AndroidUtils.fromLBorAchievements = false;
    Prime31.PlayGameServices.authenticate();
  }

  void authenticationSucceededEvent(string param)
  {
    if (settings.debugLogging == true)
      Debug.Log("SIGNED IN");

    AndroidUtils.fromLBorAchievements = false;
    signedOut = false;
    // The boot result only clears fromBoot; later successes clear the sign-in error and reopen the
    // Google Play popup if the sign-in began there.
    if (AndroidUtils.fromBoot == true)
    {
      AndroidUtils.fromBoot = false;
    }
    else
    {
      GooglePlayHelper.signInError = false;
      //if from the 'google play' popup
      if (GooglePlayHelper.fromPopupSignIn)
      {
        GooglePlayHelper.ShowGooglePlayPopup();
        GooglePlayHelper.fromPopupSignIn = false;
      }
    }
  }

  void authenticationFailedEvent(string error)
  {
    if (settings.debugLogging == true)
      Debug.Log("SIGNED OUT: " + error);

    AndroidUtils.fromLBorAchievements = false;
    // Recording the failure stops OnApplicationFocus from retrying sign-in until a later success.
    signedOut = true;
    if (AndroidUtils.fromBoot == true)
    {
      AndroidUtils.fromBoot = false;
    }
    else
    {
      GooglePlayHelper.signInError = true;
      GooglePlayHelper.signInErrorStr = error;
      //if from the 'google play' popup
      if (GooglePlayHelper.fromPopupSignIn)
      {
        GooglePlayHelper.ShowGooglePlayPopup();
        GooglePlayHelper.fromPopupSignIn = false;
      }
    }
  }

  bool signedOut = true;


  bool Ok() {
    return PlayGameServices.isSignedIn();
  }

	void OnApplicationFocus(bool focusStatus) {
		if (settings.debugLogging == true)
      Debug.Log("SIGN resume " + focusStatus + " from boot " + AndroidUtils.fromBoot);
    // Signs in again on regaining focus only if the player was signed in before and neither
    // fromLBorAchievements nor fromBoot is set; signedOut starts true, so nothing retries before a
    // first success.
    if (focusStatus == true && Prime31.PlayGameServices.isSignedIn() == false
      && AndroidUtils.fromLBorAchievements == false
      && AndroidUtils.fromBoot == false
      && signedOut == false)
    {
      Prime31.PlayGameServices.authenticate();
    }
  }
}
