/*
 * Turns the player's answer to a review prompt into two static events, onRateNowOk and
 * onRateNowCancel. It takes answers from two sources: string messages from NativeMessageHandler,
 * and callbacks from the EtceteraAndroid plugin. Start waits for the config to be ready before it
 * subscribes and loads the prompt texts. RateNow then shows the review dialog with those texts.
 */
using System;
using System.Collections;
using System.Diagnostics;
using Prime31;
using Supersonic;
using UnityEngine;

public class RateThisApp : MonoBehaviour
{
	/// <summary>
	/// Both events start with an empty handler, so invoking them with no subscribers does nothing
	/// instead of throwing.
	/// </summary>
	public static event Action onRateNowOk = () => {};
	public static event Action onRateNowCancel = () => {};

	private static RateThisApp m_Instance;
	public static RateThisApp instance { get { return m_Instance; } }

	private string m_Url;
	private string m_Title;
	private string m_Message;
	private int m_LaunchCount;
	private int m_HoursBetweenPrompts;


	void Awake()
	{
		m_Instance = this;
	}

	void OnDestroy()
	{
		NativeMessageHandler.onMessage -= this.HandleNativeMessage;
	}


	/// <summary>
	/// Subscriptions happen only after one skipped frame and after the config is ready, so messages
	/// that arrive earlier are not handled.
	/// </summary>
	private IEnumerator Start()
	{
		yield return true;

		// Wait for config to initialise
		yield return StartCoroutine(ConfigHandler.WaitUntilReady());

		NativeMessageHandler.onMessage += this.HandleNativeMessage;

		string configKeyUrl = "iTunesReviewURL";
		configKeyUrl += "." + "Free";

		m_Url = ConfigHandler.GetString(configKeyUrl);

		m_Title = TextHandler.GetString("ratethisappMess");
		m_Message = TextHandler.GetString("PCratethisappdescMess");


		// Handle etc rate this app messages
		EtceteraAndroidManager.alertButtonClickedEvent += s =>
		{
			// Labels are compared exactly; any other button label raises no event.
			if (s == "Cancel")
			{
				onRateNowCancel();
			}
			else if (s == "OK!")
			{
				onRateNowOk();
			}
		};
		// Opening the market counts as an accepted prompt, the same as pressing OK.
		EtceteraAndroidManager.askForReviewWillOpenMarketEvent += () =>
		{
			onRateNowOk();
		};
	}


	public void RateNow()
	{
		if (AndroidUtils.isAmazonBuild)
		{
			EtceteraAndroid.askForReviewNow(m_Title, m_Message, true);
		}
		else
		{
			EtceteraAndroid.askForReviewNow(m_Title, m_Message, false);
		}
	}


	/// <summary>
	/// Calls to AutoRate are removed at compile time unless the AUTO_RATE symbol is defined.
	/// </summary>
	[Conditional("AUTO_RATE")]
	private void AutoRate()
	{
		if (AndroidUtils.isAmazonBuild)
		{
			m_LaunchCount = ConfigHandler.GetInt("iOSRateThisApp", 0);
			m_HoursBetweenPrompts = ConfigHandler.GetInt("iOSRateThisApp", 1);
			EtceteraAndroid.askForReview(m_LaunchCount, 0, m_HoursBetweenPrompts, m_Title, m_Message, true);
		}
	}


	/// <summary>
	/// Message strings other than these two are ignored.
	/// </summary>
	private void HandleNativeMessage(string message)
	{
		if (message == "IOS_RATENOW_CANCEL")
		{
			onRateNowCancel();
		}
		else if (message == "IOS_RATENOW_OK")
		{
			onRateNowOk();
		}
	}


}
