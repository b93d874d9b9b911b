/*
 * Android back end over the Vungle plugin (Vungle.Vungle). Init starts the plugin with the app id and
 * listens for finished ads; ShowAd plays the configured placement when an ad is available, and the
 * finished event ends the show with 100 for a completed view, else 0.
 */
using UnityEngine;

public class AndroidVungle : VungleSystem
{
	string placementId;

	public override void Init(VungleManager.Config config)
	{
		placementId = config.placementId;
		Vungle.Vungle.onAdFinishedEvent += (placement, args) =>
		{
			if( isShowingAd ) SHOW_AD_END(args.IsCompletedView ? 100 : 0);
		};
		Vungle.Vungle.init(config.appId);
	}

	public override bool IsAdAvailable()
	{
		return Vungle.Vungle.isAdvertAvailable(placementId);
	}

	public override bool ShowAd()
	{
		if( !IsAdAvailable() ) return false;

		SHOW_AD_BEGIN();
		Vungle.Vungle.playAd(placementId);
		return true;
	}
}
