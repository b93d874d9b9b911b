/*
 * Maps the game's own achievement and leaderboard aliases to Google Play ids through two
 * inspector-filled arrays, and keeps a local progress value per achievement. The latest instance
 * to run Awake becomes the shared instance. Lookups are linear scans that return the first match,
 * with fallbacks when none matches: 0 for local progress, 1000 for online steps and "error" for
 * ids.
 */
using UnityEngine;

public class GoogleSocialGamingLookUpData:MonoBehaviour
{
	private static GoogleSocialGamingLookUpData _instance;
	public static GoogleSocialGamingLookUpData instance {
		get {
			return _instance;
		}
	}
	

	private void Awake() {
		_instance = this;
	}
	
	/// <summary>
	/// Waits one frame and does nothing else.
	/// </summary>
	private System.Collections.IEnumerator Start() {
		yield return null;
     
	}
  
  [System.Serializable]
  //ID maps
  public class LookupMap
  {
    public string supersonic_alias;
    public string google_id;

    public int currentValue;
  }

  //map to existing supersonic id's
  public LookupMap[] achievements = new LookupMap[0];
  public LookupMap[] leaderboards = new LookupMap[0];

  //returns the current value of this achievement;
  public int GetAchievementCurrentValue(string supersonicid)
  {
    for (int i = 0; i < achievements.Length; i++)
    {
      if (achievements[i].supersonic_alias == supersonicid)
      {
        return achievements[i].currentValue;
      }
    }
    return 0;
  }

  public int GetAchievementCurrentValueOnline(string achievementId)
  {

    // Reads completed steps from the plugin's metadata list on every call.
    var achievements = Prime31.PlayGameServices.getAllAchievementMetadata();
    for (int i = 0; i < achievements.Count; i++)
    {
      if (achievements[i].achievementId == achievementId)
      {
        return achievements[i].completedSteps;
      }
    }
    return 1000;
  }

  public void SetAchievementCurrentValue(string supersonicid, int value)
  {
    // Updates every entry with the alias, unlike the getters, which stop at the first.
    for (int i = 0; i < achievements.Length; i++)
    {
      if (achievements[i].supersonic_alias == supersonicid)
      {
        achievements[i].currentValue = value;
      }
    }
  }

  //if needed create and return some error data
  public string GetAchievementGoogleID(string supersonicid)
  { 
    for (int i = 0; i < achievements.Length; i++)
    {
      if (achievements[i].supersonic_alias == supersonicid)
      {
        return achievements[i].google_id;
      }
    }

    return "error";
  }

  public string GetLeaderBoardGoogleID(string supersonicid)
  {
    for (int i = 0; i < leaderboards.Length; i++)
    {
      if (leaderboards[i].supersonic_alias == supersonicid)
      {
        // Logs the Google id each time one is found.
        Debug.Log("leaderboard id is "+ leaderboards[i].google_id);
        return leaderboards[i].google_id;
      }
    }
    return "error";
  }

}
