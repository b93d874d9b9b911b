/*
 * Used by CBManager when the config is disabled: nothing is cached or shown, every check and show
 * returns false, and cache requests return without calling their callbacks.
 */
using System;

using UnityEngine;

public class DummyCB : CBSystem
{
	public override void Init(string appId, string appSignature)
	{

	}
	
	public override void CacheInterstitial(string location, Action<bool,string> onCompletionAction)
	{

	}
	
	public override bool IsInterstitialCached(string location)
	{
		return false;
	}
	
	public override bool ShowInterstitial(string location, Action onCompletionAction)
	{
		return false;
	}
		
	public override void CacheRewardedVideo(string location, Action<bool,string> onCompletionAction)
	{
	}
	
	public override bool IsRewardedVideoCached(string location)
	{
		return false;
	}
	
	public override bool ShowRewardedVideo(string location, Action<int> onCompletionAction)
	{
		return false;
	}
}
