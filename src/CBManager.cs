/*
 * Picks the CB config by store: the amazon config when AndroidUtils.isAmazonBuild is true,
 * otherwise the google one. Start then removes any EditorCB and creates the back end: a DummyCB
 * with a null config when that config is disabled, otherwise an AndroidCB given the config's id
 * and signature. Init always runs, and for the dummy it receives nulls.
 */
using System;
using System.Collections;
using UnityEngine;

public class CBManager : MonoBehaviour
{
	
	static CBManager _instance;
	public static CBManager instance {get{ return _instance;}}
		
	static CBSystem _system;
	public static CBSystem system {get{ return _system;}}

	public Config editor;
	public Config iOS;
	public Config android_google;
	public Config android_amazon;
	public static Config config {get;private set;}
	
		void Awake()
		{
				_instance = this;


		}
		
		IEnumerator Start()
		{
				string appId = null;
				string appSignature = null;

				Destroy (GetComponent<EditorCB>());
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

						// Config is null only for the dummy, whose methods never reach the
						// CBSystem helpers that read it.
						config = null;
						_system = gameObject.AddComponent<DummyCB>();
				}
				else
				{
						_system = gameObject.AddComponent<AndroidCB>();
			appId = config.appId;
			appSignature = config.appSignature;
		}
		_system.Init(appId,appSignature);
				yield return null;
		}
	
	[System.Serializable]
	public class Config
	{
		
		public bool disabled = false;
		public string appId;
		public string appSignature;
		public bool debugLogging = true;
		public override string ToString()
		{
			return string.Format ("[CBManager.Config: {0} \"{1}\" \"{2}\"]", disabled, appId, appSignature);
		}
	}
}
