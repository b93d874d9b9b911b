/*
 * Tracks Amazon ad state through callbacks that take a message string. Banner and interstitial
 * events set flags and a status text and log the message. Start launches RefreshAds, which every
 * 30 seconds sets adsStarted and, on Amazon builds, calls RefreshAllAds. RefreshAllAds logs
 * whether ads would be removed or shown, then calls LoadInterstitial either way. Dismissing an
 * interstitial runs the static onAdPlayed callback and then calls LoadInterstitial.
 */
using System;
using System.Collections;
using UnityEngine;

public class AmazonAdsPlayer : MonoBehaviour
{
	private static AmazonAdsPlayer _instance;
	/// <summary>
	/// Awake resets this to null, so callers must assign it after this component wakes.
	/// </summary>
	public static System.Action onAdPlayed;

	public static AmazonAdsPlayer instance {
		get { return _instance; }
	}

	public bool isInterstitialLoaded;
	public bool isAdExpanded;
	public bool adsStarted;
	private String status = "";
	/// <summary>
	/// Set by the banner load and fail callbacks; RemoveAds reads it.
	/// </summary>
	private bool bannerLoaded;

	void Awake ()
	{
		_instance = this;
		adsStarted = false;
		onAdPlayed = null;
	}
	
	void OnEnable ()
	{
	}
	
	void OnDisable ()
	{
	}

	public void BannerAdLoaded (String message)
	{
		Debug.LogError ("onAdLoaded: " + message);
		status = "Banner Ad Done Loading";
		bannerLoaded = true;
	}

	public void BannerFailedToLoadAd (String message)
	{
		Debug.LogError ("Banner FailedToLoadAd: " + message);
		status = "Banner Ad Load Failed";
		bannerLoaded = false;
	}

	public void BannerAdExpanded (String message)
	{
		isAdExpanded = true;
		Debug.LogError ("Banner AdExpanded: " + message);
	}

	public void BannerAdCollapsed (String message)
	{
		isAdExpanded = false;
		Debug.LogError ("Banner AdCollapsed: " + message);
	}

	public void BannerAdDismissed (String message)
	{
		Debug.LogError ("Banner AdDismissed: " + message);
	}

	public void BannerAdResized (String message)
	{
		Debug.LogError ("Banner AdResized: " + message);
	}

	public void InterstitialAdLoaded (String message)
	{
		Debug.LogError ("onInterstitialAdLoaded: " + message);
		isInterstitialLoaded = true;
		status = "Interstitial Ad Loaded";
	}

	/// <summary>
	/// onAdPlayed runs before the reload and stays assigned afterwards, so it fires again on each
	/// later dismissal.
	/// </summary>
	public void InterstitialAdDismissed (String message)
	{
		Debug.Log ("Intersitital Ad Dismissed: " + message + "onAdPlayed=" + (onAdPlayed != null));
		
		if (onAdPlayed != null) {
			Debug.Log ("Intersitital Ad Dismissed: onAdPlayed ");
			onAdPlayed ();
		}

		LoadInterstitial ();

	}

	public void InterstitialFailedToLoadAd (String message)
	{
		Debug.LogError ("InterstitialFailedToLoadAd: " + message);
		status = "Interstitial Ad Load Failed";
	}

	public void InterstitialAdExpanded (String message)
	{
		Debug.LogError ("InterstitialAdExpanded: " + message);
	}

	public void InterstitialAdCollapsed (String message)
	{
		isAdExpanded = false;
		Debug.LogError ("InterstitialAdCollapsed: " + message);
	}

	public void InterstitialAdResized (String message)
	{
		Debug.LogError ("InterstitialAdResized: " + message);
	}


	void Start ()
	{
		StartCoroutine (RefreshAds ());
		LoadInterstitial ();

	}

	IEnumerator RefreshAds ()
	{
		// The first pass waits the full 30 seconds, so adsStarted stays false until then;
		// RemoveAds checks it.
		while (true) {
			yield return new WaitForSeconds (30f);

			adsStarted = true;

			if (AndroidUtils.isAmazonBuild){

				RefreshAllAds ();
				
			}
		}
	}

	public void RefreshAllAds ()
	{
		Debug.Log ("AWADS RefreshAllAds");
		
		// The removal branch applies when ads are bought off, the more button was pressed, a grid
		// tutorial is running, or the game is not at the main menu; it only logs the values.
		if (PlayerProgress.GetNoAdverts () == 1 || AndroidQuit.morePressed || Grid.comp.doingTutorial == 1 || Example.newGameStatus != Example.newGameStatusEnum.StateMainMenu) {
			Debug.Log ("AWADS removeAds " + PlayerProgress.GetNoAdverts () + " " + AndroidQuit.morePressed + " " + Grid.comp.doingTutorial + " " + Example.newGameStatus);
			
		}
		else {
			if (Example.backStatus != 0) {

				Debug.Log ("AWADS show banner");
			}


			
			Debug.Log ("AWADS LoadInterstitial");
			
		}
	
		LoadInterstitial(); //Load the interstitial either way
	}

	public void RemoveAds ()
	{
		// Before the first 30-second refresh tick, adsStarted is false, so nothing inside runs.
		if (adsStarted) { // Don't allow ads on load for initial start
			if (bannerLoaded) {

			}
		}
	}

	public void LoadInterstitial ()
	{

		if (isInterstitialLoaded) {

		}
	}

	public void ShowInterstitial ()
	{
		// InterstitialAdLoaded sets this flag again when the next interstitial arrives.
		isInterstitialLoaded = false;
	}
	}
