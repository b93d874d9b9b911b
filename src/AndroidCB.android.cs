/*
 * Android back end for CB. Init stores the app id and signature, then a coroutine performs the
 * CB.NoPlugin init, first waiting ten seconds when AndroidUtils.getLowSpecKindle is true.
 * ShowInterstitial shows a cached interstitial and completes through a one-shot finish handler.
 */
using System;
using System.Collections;
using UnityEngine;

/*
* http://docs.chartboost.com/en/install/sdk-android.html
*/
public class AndroidCB : CommonCB
{
	string aid = "";
	string asig = "";

	public override void Init(string appId, string appSignature)
	{
		INIT(appId, appSignature);
		
		// Copied into fields because the delayed coroutine reads them after Init has returned.
		aid = appId;
		asig = appSignature;

		// Delaying the init on Kindle because AmazonMobileAdsActivity does not initialize as early as it should, causing an Activity not found exception
		StartCoroutine(DelayedInit());
	}

	IEnumerator DelayedInit()
	{
		if( AndroidUtils.getLowSpecKindle() )
		{
			yield return new WaitForSeconds(10); // ANR on slow kindles if we don't wait a bit longer
		}

		Debug.Log("Chartboost Init");
		CB.NoPlugin.init(aid, asig, true);
	}
	
	public override bool ShowInterstitial(string location, Action onCompletionAction)
	{
		Debug.Log("Chartboost Show Interstitial " + IsInterstitialCached(location));
		if ( IsInterstitialCached(location) )
		{
			SHOW_INTERSTITIAL_BEGIN(location, onCompletionAction);


			Action done = null;
			// The handler unsubscribes itself before ending the show, so a later finish event
			// cannot call this request's callback again.
			Action<string, string> onFinished = (loc, s) =>
			{ done(); SHOW_INTERSTITIAL_END(); };

			done = () =>
			{
				CB.NoPlugin.didFinishInterstitialEvent -= onFinished;
			};

			CB.NoPlugin.didFinishInterstitialEvent += onFinished;
			CB.NoPlugin.showInterstitial(location);
			
			return true;
		}

		return false;
	}
}
