/*
 * Entry scene. Awake publishes the instance, and Start shows a localized welcome toast. Unless
 * devSkipDownload is set, it then starts DataDownload and waits for it to finish before loading
 * the Main scene. The premium flag passed to the download is true when bundleid contains the
 * checked prefix.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Purchasing;

public class Boot: MonoBehaviour
{
	/*** PRIVATE ***/
	private static Boot _instance;
	
	/*** PUBLIC INSPECTABLES ***/
	public static Boot instance { get { return _instance; } }
	public bool devSkipDownload;
	
	/*** UNITY LIFECYCLE METHODS ***/
	void Awake()
	{
		_instance = this;
	}
	
	void OnDestroy()
	{
		_instance = null;
	}

	IEnumerator Start()
	{
		ShowWelcomeToast();
		if( !devSkipDownload )
		{
			bool isPremium = false;
			isPremium = AndroidUtils.bundleid.Contains( "com.valterix" );
			DataDownload.instance.BeginDownload( isPremium );
			yield return StartCoroutine( DataDownload.instance.WaitUntilCompleted() );
			// Waits one more frame after the download coroutine ends, before the scene change.
			yield return null;
		}
		
		Application.LoadLevel( "Main" );
	}

	private void ShowWelcomeToast()
	{
		string welcome = "Welcome";

		// Any language without a case here keeps the English "Welcome".
		switch( Example.GetLanguageEnum() )
		{
			case Example.lang.FRENCH:
			welcome = "Bienvenue";
			break;

			case Example.lang.GERMAN:
			welcome = "Willkommen";
			break;

			case Example.lang.ITALIAN:
			welcome = "Benvenuto";
			break;

			case Example.lang.PORTUGUESE:
			welcome = "Bem vindo";
			break;

			case Example.lang.RUSSIAN:
			welcome = "Добро пожаловать";
			break;

			case Example.lang.SPANISH:
			welcome = "Bienvenido";
			break;

			default:
			break;
		}

		Prime31.EtceteraAndroid.showToast(welcome, false);
	}
}
