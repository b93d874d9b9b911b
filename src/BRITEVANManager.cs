/*
 * Picks the BRITEVAN config by store: the amazon config when AndroidUtils.isAmazonBuild is true,
 * otherwise the google one. Start then creates the back end: a DummyBRITEVAN when that config is
 * disabled, otherwise an AndroidBRITEVAN, and calls Init with the config.
 */
using System.Collections;
using UnityEngine;

public class BRITEVANManager : MonoBehaviour
{
	static BRITEVANManager _instance;
	public static BRITEVANManager instance {get{ return _instance;}}

	static BRITEVANSystem _system;
	public static BRITEVANSystem system {get{ return _system;}}

	public Config android_google;
	public Config android_amazon;
	public static Config config {get;private set;}

	void Awake()
	{
		_instance = this;
	}

	IEnumerator Start()
	{
		if( AndroidUtils.isAmazonBuild )
		{
			config = android_amazon;
		}
		else
		{
			config = android_google;
		}

		if( config.disabled )
		{
			_system = gameObject.AddComponent<DummyBRITEVAN>();
		}
		else
		{
			_system = gameObject.AddComponent<AndroidBRITEVAN>();
		}
		_system.Init(config);
		yield return null;
	}

	[System.Serializable]
	public class Config
	{
		public bool disabled = false;
		public string appId;
		public string placementId;
	}
}
