// Stand-in for the AppsFlyer attribution plugin (static AppsFlyer and the AppsFlyerTrackerCallbacks
// MonoBehaviour that receives its answers). No network is reached: tracked events are logged and kept
// in a static list that tests can read; no attribution data arrives; a receipt cannot be verified
// here, so validateReceipt answers the validation listener with a failure on the next frame.
using System.Collections.Generic;
using SdkStandIns;
using UnityEngine;

public static class AppsFlyer
{
	public class TrackedEvent
	{
		public string name;
		public Dictionary<string, string> values;
	}

	/// <summary>Events tracked, oldest first (the values are copied at tracking time).</summary>
	public static readonly List<TrackedEvent> events = new List<TrackedEvent>();
	public static string devKey { get; private set; }
	public static string appId { get; private set; }
	public static bool isDebug { get; private set; }
	public static string callbackObjectName { get; private set; }
	static string validateObject;
	static string validateFailureMethod;

	public static void init(string key, string callbackObject)
	{
		devKey = key;
		callbackObjectName = callbackObject;
	}

	public static void setAppID(string id) { appId = id; }
	public static void setIsDebug(bool debug) { isDebug = debug; }

	public static void createValidateInAppListener(string objectName, string successMethod, string failureMethod)
	{
		validateObject = objectName;
		validateFailureMethod = failureMethod;
	}

	public static void validateReceipt(string publicKey, string purchaseData, string signature, string price, string currency, Dictionary<string, string> extraParams)
	{
		string objectName = validateObject;
		string method = validateFailureMethod;
		if (objectName != null)
			SdkRunner.Later(() => SdkRunner.SendToObject(objectName, method, "receipt cannot be verified by the stand-in"));
	}

	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues)
	{
		var e = new TrackedEvent();
		e.name = eventName;
		e.values = eventValues == null ? new Dictionary<string, string>() : new Dictionary<string, string>(eventValues);
		events.Add(e);
		Debug.Log("[AppsFlyer] " + eventName);
	}
}

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
}
