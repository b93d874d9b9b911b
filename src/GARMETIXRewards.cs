using UnityEngine;
using Toolbox;
using UnityEngine.Networking;

/***
 * For enabling GARMETIX rewards across multiple apps.
 */
public class GARMETIXRewards : MonoBehaviour {

	public string retrieveURL;
	public string awardURL;
	// Use this for initialization
	void Start () {
	
	}
	
}
