/*
 * Picks the Vungle config by store: the amazon config when AndroidUtils.isAmazonBuild is true,
 * otherwise the google one. Start then creates the back end: a DummyVungle when that config is
 * disabled, otherwise an AndroidVungle, and calls Init with the config.
 */
using System.Collections;
using UnityEngine;

public class VungleManager : MonoBehaviour
{
	static VungleManager _instance;
	public static VungleManager instance {get{ return _instance;}}

	static VungleSystem _system;
	public static VungleSystem system {get{ return _system;}}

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
			_system = gameObject.AddComponent<DummyVungle>();
		}
		else
		{
			_system = gameObject.AddComponent<AndroidVungle>();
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
