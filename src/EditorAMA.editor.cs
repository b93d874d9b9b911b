/*
 * Holds inspector values for simulated load results and frame delays; its requests fall through to
 * the base defaults.
 */
using UnityEngine;

/// <summary>
/// A fake AMA system, used in the Unity editor.
/// </summary>
public class EditorAMA : AMASystem
{
	public bool loadBannerSuccess = true;
	public int loadBannerFramesDelay = 100;
	
	public bool loadInterstitialSuccess = true;
	public int loadInterstitialFramesDelay = 100;

}
