using UnityEngine;
using Toolbox;
using UnityEngine.Networking;

/***
 * For enabling Flurry rewards across multiple apps.
 */
public class FlurryRewards : MonoBehaviour {

	public string retrieveURL;
	public string awardURL;
	// Use this for initialization
	void Start () {
	
	}
	
}
