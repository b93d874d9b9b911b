/*
 * Base class for the Vungle (rewarded video) back ends. Its public methods are virtual defaults
 * that have no ad and report false. Subclasses wrap a show in SHOW_AD_BEGIN/SHOW_AD_END; END lowers
 * the flag and reports the share of the ad that was watched (100 = completed) to the static
 * onAdPlayed.
 */
using System;
using UnityEngine;

public abstract class VungleSystem : MonoBehaviour
{
	public static event Action<int> onAdPlayed;

	public bool isShowingAd { get; private set; }

	/// <summary>
	/// True only when the runtime type is exactly DummyVungle.
	/// </summary>
	public bool isDummy { get { return this.GetType () == typeof(DummyVungle); } }

	public virtual void Init(VungleManager.Config config)
	{
	}

	public virtual bool IsAdAvailable()
	{
		return false;
	}

	public virtual bool ShowAd()
	{
		return false;
	}

	protected void SHOW_AD_BEGIN()
	{
		isShowingAd = true;
	}

	protected void SHOW_AD_END(int percentage)
	{
		isShowingAd = false;
		if( onAdPlayed != null ) onAdPlayed(percentage);
	}
}
