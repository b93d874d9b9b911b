/*
 * Inspector values for simulated cache delays in frames, cache results and a rewarded show result;
 * its requests use the CBSystem defaults.
 */
using UnityEngine;

public class EditorCB : CBSystem
{
	public int cacheInterstitialFramesDelay = 60;
	public bool cacheInterstitialResult = true;
	public int cacheMoreAppsFramesDelay = 60;
	public bool cacheMoreAppsResult = true;
	public int cacheVideoFramesDelay = 60;
	public bool cacheRewardedVideoResult = true;
	public int showRewardedVideoResult = 1;
}
