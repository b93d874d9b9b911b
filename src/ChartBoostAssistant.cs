/*
 * Shows interstitials through Ads. The coroutine waits 0.8 seconds, stores the completion action
 * and shows the ad. NewShowInterstitial sets the suppress-banners value first and shows the ad
 * with whatever action is already stored.
 */
using System;
using System.Collections;
using UnityEngine;

public class ChartBoostAssistant : MonoBehaviour
{
	public static ChartBoostAssistant instance { get; private set; }

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
	}

	public IEnumerator ShowCBInterstitialAfterSmallDelay(System.Action onCompletionAction)
	{
		yield return new WaitForSeconds(0.8f);
		Ads.instance.SetInterstitialOnCompleteAction(onCompletionAction);
		Ads.instance.ShowAnInterstitialAd();
		yield return null;
	}
	public void NewShowInterstitial()
	{
		PlayerProgress.setsuppressbanners (1);
		Ads.instance.ShowAnInterstitialAd ();
	}
}
