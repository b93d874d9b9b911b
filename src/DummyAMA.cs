/*
 * Used when the settings are disabled: every ad request returns false, and no callback is ever
 * invoked, so callers must not wait for one.
 */
using System;
using UnityEngine;

public class DummyAMA : AMASystem
{
	public override void Init()
	{
	}
	
	public override bool LoadAndShowBanner(AMA.BannerPosition position, Action<bool> onCompletionAction)
	{
		return false;
	}
	
	public override bool RemoveBanner()
	{
		return false;
	}
	
	public override bool LoadInterstitial(Action<bool> onCompletionAction)
	{
		return false;
	}
	
	public override bool IsInterstitialLoaded()
	{
		return false;
	}
	
	public override bool ShowInterstitial(Action onCompletionAction)
	{
		return false;
	}

}
