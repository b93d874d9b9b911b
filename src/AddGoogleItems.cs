/*
 * On builds that are not Amazon builds, Awake creates two child objects under this one, one
 * holding GoogleSocialGamingLookUpData and one holding GoogleIAPHelper. It then fills the static
 * lookup instance with a ten-entry achievement table, pairing each alias with a Google achievement
 * id. Start clears the visible flag, and the TouchesCR coroutine sets it once it sees three
 * touches.
 */
using System.Collections;
using UnityEngine;

public class AddGoogleItems : MonoBehaviour
{
	/// <summary>
	/// Only Start (to false) and TouchesCR (to true) write this flag.
	/// </summary>
	private bool visible;

	// Use this for initialization
	void Awake()
	{
		if (!AndroidUtils.isAmazonBuild) {
			GameObject go1 = new GameObject ("GooglePlay");
			go1.transform.parent = this.transform;
			// The next statement reads GoogleSocialGamingLookUpData.instance right away, so it
			// relies on the component setting that static during AddComponent; Unity runs Awake
			// inside AddComponent for an active object.
			go1.AddComponent<GoogleSocialGamingLookUpData> ();

			// The size 10 must match the loop bound and the ten alias/id pairs that follow,
			// indices 0 to 9; changing the count means changing all three.
			GoogleSocialGamingLookUpData.instance.achievements = new GoogleSocialGamingLookUpData.LookupMap[10];

			for (int i = 0; i < 10; i++) {
				// Each slot gets a new LookupMap with currentValue 0 before its alias and id are
				// assigned below.
				GoogleSocialGamingLookUpData.instance.achievements [i] = new GoogleSocialGamingLookUpData.LookupMap ();
				GoogleSocialGamingLookUpData.instance.achievements [i].currentValue = 0;
			}
			GoogleSocialGamingLookUpData.instance.achievements [0].supersonic_alias = "wbpc_ach_upandrunning";
			GoogleSocialGamingLookUpData.instance.achievements [0].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_0";
			GoogleSocialGamingLookUpData.instance.achievements [1].supersonic_alias = "wbpc_ach_littlesquares";
			GoogleSocialGamingLookUpData.instance.achievements [1].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_1";
			GoogleSocialGamingLookUpData.instance.achievements [2].supersonic_alias = "wbpc_ach_squareeyes";
			GoogleSocialGamingLookUpData.instance.achievements [2].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_2";
			GoogleSocialGamingLookUpData.instance.achievements [3].supersonic_alias = "wbpc_ach_quizexplorer";
			GoogleSocialGamingLookUpData.instance.achievements [3].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_3";
			GoogleSocialGamingLookUpData.instance.achievements [4].supersonic_alias = "wbpc_ach_biggrid";
			GoogleSocialGamingLookUpData.instance.achievements [4].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_4";
			GoogleSocialGamingLookUpData.instance.achievements [5].supersonic_alias = "wbpc_ach_sectionmaster";
			GoogleSocialGamingLookUpData.instance.achievements [5].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_5";
			GoogleSocialGamingLookUpData.instance.achievements [6].supersonic_alias = "wbpc_ach_chargingahead";
			GoogleSocialGamingLookUpData.instance.achievements [6].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_6";
			GoogleSocialGamingLookUpData.instance.achievements [7].supersonic_alias = "wbpc_ach_tonneup";
			GoogleSocialGamingLookUpData.instance.achievements [7].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_7";
			GoogleSocialGamingLookUpData.instance.achievements [8].supersonic_alias = "wbpc_ach_surprise";
			GoogleSocialGamingLookUpData.instance.achievements [8].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_8";
			GoogleSocialGamingLookUpData.instance.achievements [9].supersonic_alias = "wbpc_ach_sectionexpert";
			GoogleSocialGamingLookUpData.instance.achievements [9].google_id = "YOUR_GOOGLE_ACHIEVEMENT_ID_9";

			// This is the second child object, added under this transform the same way as the
			// play-services one.
			GameObject go = new GameObject ("GoogleIAPHelper");
			go.transform.parent = this.transform;
			go.AddComponent<GoogleIAPHelper> ();
		}
	}


	// Use this for initialization
	void Start ()
	{
		visible = false;
	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Loops forever, one frame per pass. With exactly three touches it logs, sets visible and
	/// waits one extra frame; nothing here ever sets visible back to false.
	/// </summary>
	private IEnumerator TouchesCR()
	{
		while (true) {
			if (Input.touchCount == 3) {
				Debug.Log ("3 fingers");
				visible = true;
				yield return null;
			}
			yield return null;
		}
	}
}
