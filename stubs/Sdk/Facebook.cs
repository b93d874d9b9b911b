// Stand-in for the Facebook SDK for Unity (namespace Facebook.Unity). No network is reached: Init
// completes on the next frame, ShareLink posts at once and answers its callback on the next frame with
// a result whose raw answer holds the new post id, and app events are logged and kept in a static list that tests can read.
using System;
using System.Collections.Generic;
using SdkStandIns;

namespace Facebook.Unity
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public interface IResult
	{
		string Error { get; }
		bool Cancelled { get; }
		string RawResult { get; }
	}

	public interface IShareResult : IResult
	{
	}

	public static class FB
	{
		public class SharedLink
		{
			public Uri contentURL;
			public string contentTitle;
			public string contentDescription;
			public Uri photoURL;
		}

		public class AppEvent
		{
			public string name;
			public float? valueToSum;
			public Dictionary<string, object> parameters;
		}

		public static bool IsInitialized { get; private set; }
		/// <summary>Links shared, oldest first; a link's index + 1 is its post id.</summary>
		public static readonly List<SharedLink> sharedLinks = new List<SharedLink>();
		/// <summary>App events logged, oldest first.</summary>
		public static readonly List<AppEvent> appEvents = new List<AppEvent>();

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			SdkRunner.Later(() =>
			{
				IsInitialized = true;
				if (onInitComplete != null)
					onInitComplete();
			});
		}

		public static void ShareLink(Uri contentURL = null, string contentTitle = "", string contentDescription = "", Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
		{
			ShareResult result;
			if (!IsInitialized)
			{
				result = new ShareResult("FB.Init() has not been called", "");
			}
			else
			{
				var link = new SharedLink();
				link.contentURL = contentURL;
				link.contentTitle = contentTitle;
				link.contentDescription = contentDescription;
				link.photoURL = photoURL;
				sharedLinks.Add(link);
				UnityEngine.Debug.Log("[FB] shared " + contentURL + " " + photoURL);
				string postId = sharedLinks.Count.ToString();
				result = new ShareResult(null, "{\"postId\":\"" + postId + "\"}");
			}
			SdkRunner.Later(() =>
			{
				if (callback != null)
					callback(result);
			});
		}

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
			var e = new AppEvent();
			e.name = logEvent;
			e.valueToSum = valueToSum;
			e.parameters = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters);
			appEvents.Add(e);
			UnityEngine.Debug.Log("[FB] app event " + logEvent);
		}

		class ShareResult : IShareResult
		{
			public string Error { get; private set; }
			public bool Cancelled { get { return false; } }
			public string RawResult { get; private set; }

			public ShareResult(string error, string rawResult)
			{
				Error = error;
				RawResult = rawResult;
			}
		}
	}
}
