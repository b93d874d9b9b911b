/*
 * Boots the ad layer. Awake publishes this component as instance. Start removes any EditorAMA,
 * creates a DummyAMA when the google settings are disabled or otherwise an AndroidAMA that is
 * given those settings, and then calls Init on it. The static system property stays null until
 * Start has run.
 */
using System.Collections;
using UnityEngine;

public class AMAManager : MonoBehaviour
{
	
	static AMAManager _instance;
	public static AMAManager instance { get { return _instance; }}
	
	static AMASystem _system;
	public static AMASystem system { get { return _system; }}

	public Settings editor;
	public Settings iOS;
	public Settings google;
	public Settings amazon;
	
	void Awake()
	{
		_instance = this;
	}
	
	IEnumerator Start()
	{	
		Settings settings = google;
		
		Destroy (GetComponent<EditorAMA>());
		if( settings.disabled )
		{
			_system = gameObject.AddComponent<DummyAMA>();
		}
		else
		{
			_system = gameObject.AddComponent<AndroidAMA>();
			// Must be assigned before Init, because Init reads the key and the flags from it.
			_system.settings = settings;
		}
		_system.Init();
		yield return null;
	}

	[System.Serializable]
	public class Settings
	{
		
		public bool disabled = false;
		public string key;
		public bool infoLogging = true;
		public bool amazonLogging = false;
		public bool testAds = true;
		public bool locationEnabled = false;
		
			public override string ToString()
			{
				return string.Format ("[AMAManager.Settings: {0} \"{1}\" {2} {3}]", disabled, key, testAds, locationEnabled);
			}
	}
}
