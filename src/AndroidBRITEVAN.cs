/*
 * Android back end for BRITEVAN over BRITEVAN.Vungle. Init starts the plugin with the app id and
 * listens for finished ads; ShowAd plays the configured placement when an ad is available, and the
 * finished event ends the show with 100 for a completed view, else 0.
 */
using UnityEngine;

public class AndroidBRITEVAN : BRITEVANSystem
{
	string placementId;

	public override void Init(BRITEVANManager.Config config)
	{
		placementId = config.placementId;
		BRITEVAN.Vungle.onAdFinishedEvent += (placement, args) =>
		{
			if( isShowingAd ) SHOW_AD_END(args.IsCompletedView ? 100 : 0);
		};
		BRITEVAN.Vungle.init(config.appId);
	}

	public override bool IsAdAvailable()
	{
		return BRITEVAN.Vungle.isAdvertAvailable(placementId);
	}

	public override bool ShowAd()
	{
		if( !IsAdAvailable() ) return false;

		SHOW_AD_BEGIN();
		BRITEVAN.Vungle.playAd(placementId);
		return true;
	}
}
