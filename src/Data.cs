/*
 * Looks up text by name. It uses DataDownload's data whenever that instance exists and is valid,
 * and otherwise falls back to the bundled DataAsset list for the running platform. Awake publishes
 * the static instance, and UnloadDataAsset drops the asset references before freeing the asset.
 */
using UnityEngine;

public class Data : MonoBehaviour
{
	static Data _instance;
	public static Data instance { get { return _instance; } }

	public DataAsset dataAsset;
	

	void Awake()
	{
		_instance = this;
	}

	public string GetVersion()
	{
		string data = null;
		// Returns null when no valid download exists, because there is no bundled version to fall
		// back to.
		if( DataDownload.instance != null && DataDownload.instance.isValid )
		{
			data = DataDownload.instance.GetVersion();
		}
		return data;
	}
	
	public string GetText(string name)
	{
		string data = null;
		if( DataDownload.instance != null && DataDownload.instance.isValid )
		{
			data = DataDownload.instance.GetText(name);
		}
		
		// Any null coming from the download falls back to the bundled data, while it is loaded.
		if( data == null && dataAsset != null )
		{
			DataListAsset asset = null;
			switch(Toolbox.UnityPlatform.id)
			{
				case Toolbox.UnityPlatform.Id.UNITY_IPHONE:
					asset = dataAsset.iOS;
					break;
				case Toolbox.UnityPlatform.Id.UNITY_ANDROID:
					asset = dataAsset.android;
					break;
				case Toolbox.UnityPlatform.Id.UNITY_WP8:
					asset = dataAsset.wp8;
					break;
				case Toolbox.UnityPlatform.Id.UNITY_METRO:
					asset = dataAsset.w8Store;
					break;
				case Toolbox.UnityPlatform.Id.UNITY_STANDALONE_OSX:
					// Desktop builds that have no list of their own reuse the iOS list.
					asset = dataAsset.osx == null ? dataAsset.iOS : dataAsset.osx;
					break;
				case Toolbox.UnityPlatform.Id.UNITY_STANDALONE_WIN:
					asset = dataAsset.win == null ? dataAsset.iOS : dataAsset.win;
					break;
				case Toolbox.UnityPlatform.Id.UNKNOWN:
					break;
			}
			
			TextAsset txtAsset = asset != null ? asset.GetTextAsset(name) : null;
			if( txtAsset != null )
				data = txtAsset.text;
		}
		return data;
	}
	
	public void UnloadDataAsset()
	{
		DataAsset unloaded = dataAsset;
		// Both references are cleared before unloading, so nothing keeps pointing at the freed
		// asset.
		dataAsset = null;
		if( DataDownload.instance )
		{
			DataDownload.instance.dataAsset = null;
		}
		Resources.UnloadAsset(unloaded);
	}
}
