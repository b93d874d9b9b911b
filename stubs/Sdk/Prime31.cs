// Stand-in for the Prime31 Android plugins: Etcetera (toast, alert, review prompt, local notifications),
// Flurry Analytics, Play Game Services, Twitter, Utils, and the P31RestKit namespace. No device or
// service is reached: an alert reports the button named by EtceteraAndroid.alertButtonToPress
// (default the first), notifications and analytics events are kept in static lists, sign-in (unless
// PlayGameServices.declineSignIn) and Twitter login succeed, and answers come on a later frame like
// the native callbacks. Flurry's session ends when the app goes to the background with events logged
// in it, which the SDK then submits.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SdkStandIns;
using UnityEngine;

namespace Prime31
{
	/// <summary>
	/// Each class records its calls in static lists and fields that tests read. Where the plugin
	/// answers asynchronously, the call queues its answer through SdkRunner.Later, so the matching
	/// manager class raises its event on the next frame. The manager classes only forward to their
	/// event's subscribers, and an answer that arrives with no subscriber is dropped.
	/// </summary>
	public static class EtceteraAndroid
	{
		public class Notification
		{
			public int id;
			public long secondsFromNow;
			public string title;
			public string subtitle;
			public string tickerText;
			public string extraData;
		}

		/// <summary>Test hook: index of the button every alert reports pressed (0 = first button).</summary>
		public static int alertButtonToPress = 0;
		/// <summary>Toasts shown, oldest first.</summary>
		public static readonly List<string> toasts = new List<string>();
		/// <summary>Notifications scheduled and not cancelled.</summary>
		public static readonly List<Notification> notifications = new List<Notification>();
		/// <summary>Alerts shown, as title, message and buttons.</summary>
		public static readonly List<string[]> alerts = new List<string[]>();
		static int lastNotificationId;
		static int reviewLaunches;

		/// <summary>
		/// useShortDuration is ignored here and only the text is kept, whereas on a device it
		/// chooses between Android's short and long toast duration.
		/// </summary>
		public static void showToast(string text, bool useShortDuration)
		{
			toasts.Add(text);
			Debug.Log("[EtceteraAndroid] toast: " + text);
		}

		public static void showAlert(string title, string message, string positiveButton, string negativeButton)
		{
			alerts.Add(new[] { title, message, positiveButton, negativeButton });
			string pressed = alertButtonToPress == 0 ? positiveButton : negativeButton;
			SdkRunner.Later(() => EtceteraAndroidManager.OnAlertButtonClicked(pressed));
		}

		/// <summary>The review prompt's first button rates the app (opens the store page); any other declines.</summary>
		public static void askForReviewNow(string title, string message, bool isAmazonAppStore)
		{
			alerts.Add(new[] { title, message });
			if (alertButtonToPress == 0)
			{
				SdkRunner.Later(() =>
				{
					EtceteraAndroidManager.OnAskForReviewWillOpenMarket();
					openReviewPageInPlayStore(isAmazonAppStore);
				});
			}
		}

		/// <summary>
		/// hoursUntilFirstPrompt and hoursBetweenPrompts are ignored, unlike the plugin, whose
		/// prompt also waits for those hours to pass. Only the launch count gates the prompt: with
		/// launchesUntilPrompt 3, the third call prompts and the count restarts at zero, so the
		/// sixth prompts again.
		/// </summary>
		public static void askForReview(int launchesUntilPrompt, int hoursUntilFirstPrompt, int hoursBetweenPrompts, string title, string message, bool isAmazonAppStore)
		{
			reviewLaunches++;
			if (reviewLaunches >= launchesUntilPrompt)
			{
				reviewLaunches = 0;
				askForReviewNow(title, message, isAmazonAppStore);
			}
		}

		public static void openReviewPageInPlayStore(bool isAmazonAppStore)
		{
			string id = Application.identifier;
			Application.OpenURL(isAmazonAppStore ? "amzn://apps/android?p=" + id : "market://details?id=" + id);
		}

		public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
		{
			var n = new Notification();
			n.id = requestCode > 0 ? requestCode : ++lastNotificationId;
			n.secondsFromNow = secondsFromNow;
			n.title = title;
			n.subtitle = subtitle;
			n.tickerText = tickerText;
			n.extraData = extraData;
			notifications.RemoveAll(x => x.id == n.id);
			notifications.Add(n);
			Debug.Log("[EtceteraAndroid] notification " + n.id + " in " + secondsFromNow + " s: " + subtitle);
			return n.id;
		}

		public static void cancelNotification(int notificationId)
		{
			if (notifications.RemoveAll(x => x.id == notificationId) > 0)
				Debug.Log("[EtceteraAndroid] notification " + notificationId + " cancelled");
		}
	}

	public static class EtceteraAndroidManager
	{
		public static event Action<string> alertButtonClickedEvent;
		public static event Action askForReviewWillOpenMarketEvent;

		internal static void OnAlertButtonClicked(string button)
		{
			if (alertButtonClickedEvent != null)
				alertButtonClickedEvent(button);
		}

		internal static void OnAskForReviewWillOpenMarket()
		{
			if (askForReviewWillOpenMarketEvent != null)
				askForReviewWillOpenMarketEvent();
		}
	}

	public static class FlurryAnalytics
	{
		public class LoggedEvent
		{
			public string name;
			public Dictionary<string, string> parameters;
			public bool isTimed;
			public bool ended;
		}

		/// <summary>Every event logged, oldest first (tests read it).</summary>
		public static readonly List<LoggedEvent> events = new List<LoggedEvent>();
		public static string apiKey { get; private set; }
		public static int sessionsStarted { get; private set; }
		public static string userId { get; private set; }
		public static int? age { get; private set; }

		static bool sessionActive;
		static int eventsInSession;

		static FlurryAnalytics()
		{
			UnityHost.activityPaused += paused =>
			{
				if (!paused || !sessionActive || eventsInSession == 0)
					return;
				sessionActive = false;
				Debug.Log("[FlurryAnalytics] session ended");
			};
		}

		/// <summary>
		/// enableCrashReporting is ignored and no crash reporting is set up, whereas the Flurry SDK
		/// turns on crash reporting when this is true.
		/// </summary>
		public static void startSession(string key, bool enableCrashReporting)
		{
			apiKey = key;
			sessionsStarted++;
			sessionActive = true;
			eventsInSession = 0;
			Debug.Log("[FlurryAnalytics] session started");
		}

		public static void setUserID(string id)
		{
			userId = id;
		}

		public static void setAge(int value)
		{
			age = value;
		}

		public static void logEvent(string eventName, bool isTimed = false)
		{
			logEvent(eventName, null, isTimed);
		}

		public static void logEvent(string eventName, Dictionary<string, string> parameters, bool isTimed = false)
		{
			var e = new LoggedEvent();
			e.name = eventName;
			e.parameters = parameters == null ? new Dictionary<string, string>() : new Dictionary<string, string>(parameters);
			e.isTimed = isTimed;
			events.Add(e);
			eventsInSession++;
			Debug.Log("[FlurryAnalytics] " + eventName);
		}

		public static void endTimedEvent(string eventName)
		{
			var e = events.FindLast(x => x.name == eventName && x.isTimed && !x.ended);
			if (e != null)
				e.ended = true;
		}
	}

	public class GPGAchievementMetadata
	{
		public string achievementId;
		public int completedSteps;
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;

		internal static void OnAuthenticated(string playerId)
		{
			if (authenticationSucceededEvent != null)
				authenticationSucceededEvent(playerId);
		}

		internal static void OnAuthenticationFailed(string error)
		{
			if (authenticationFailedEvent != null)
				authenticationFailedEvent(error);
		}
	}

	public static class PlayGameServices
	{
		/// <summary>Id reported for the signed-in player.</summary>
		public static string playerId = "player";
		/// <summary>Achievements known to the service (id to completed steps); increments add to them. Tests register ids here.</summary>
		public static readonly Dictionary<string, int> achievementSteps = new Dictionary<string, int>();
		/// <summary>Best score submitted per leaderboard.</summary>
		public static readonly Dictionary<string, long> bestScores = new Dictionary<string, long>();
		/// <summary>Screens opened: "achievements" or "leaderboard:&lt;id&gt;".</summary>
		public static readonly List<string> screensShown = new List<string>();
		/// <summary>Test hook: the player cancels the sign-in dialog (and is signed out).</summary>
		public static bool declineSignIn = false;
		static bool signedIn;

		public static void authenticate()
		{
			SdkRunner.Later(() =>
			{
				signedIn = !declineSignIn;
				Debug.Log("[PlayGameServices] " + (signedIn ? "signed in" : "sign-in cancelled"));
				if (signedIn)
					GPGManager.OnAuthenticated(playerId);
				else
					GPGManager.OnAuthenticationFailed("sign-in cancelled");
			});
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void showAchievements()
		{
			screensShown.Add("achievements");
			Debug.Log("[PlayGameServices] achievements shown");
		}

		public static void showLeaderboard(string leaderboardId)
		{
			screensShown.Add("leaderboard:" + leaderboardId);
		}

		public static void submitScore(string leaderboardId, long score, string scoreTag)
		{
			long best;
			if (!bestScores.TryGetValue(leaderboardId, out best) || score > best)
				bestScores[leaderboardId] = score;
		}

		public static void incrementAchievement(string achievementId, int numSteps)
		{
			int steps;
			if (achievementSteps.TryGetValue(achievementId, out steps))
				achievementSteps[achievementId] = steps + numSteps;
			Debug.Log("[PlayGameServices] achievement " + achievementId + " +" + numSteps);
		}

		public static List<GPGAchievementMetadata> getAllAchievementMetadata()
		{
			var list = new List<GPGAchievementMetadata>();
			foreach (var kv in achievementSteps)
			{
				var m = new GPGAchievementMetadata();
				m.achievementId = kv.Key;
				m.completedSteps = kv.Value;
				list.Add(m);
			}
			return list;
		}
	}

	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;

		internal static void OnLoginSucceeded(string user)
		{
			if (loginSucceededEvent != null)
				loginSucceededEvent(user);
		}

		internal static void OnRequestFinished(object response)
		{
			if (requestDidFinishEvent != null)
				requestDidFinishEvent(response);
		}

		internal static void OnRequestFailed(string error)
		{
			if (requestDidFailEvent != null)
				requestDidFailEvent(error);
		}
	}

	public static class TwitterAndroid
	{
		public class Post
		{
			public string status;
			public byte[] image;
		}

		/// <summary>Name reported for the logged-in user.</summary>
		public static string userName = "player";
		/// <summary>Status updates posted, oldest first.</summary>
		public static readonly List<Post> posts = new List<Post>();
		static bool loggedIn;
		static string consumerKey;

		/// <summary>
		/// Only the key is kept; secret and callbackUrlScheme are ignored because no OAuth exchange
		/// takes place, and login in showLoginDialog always succeeds.
		/// </summary>
		public static void init(string key, string secret, string callbackUrlScheme)
		{
			consumerKey = key;
		}

		public static bool isLoggedIn()
		{
			return loggedIn;
		}

		public static void showLoginDialog(bool useExternalBrowserForAuthentication)
		{
			SdkRunner.Later(() =>
			{
				loggedIn = true;
				TwitterManager.OnLoginSucceeded(userName);
			});
		}

		public static void postStatusUpdate(string status)
		{
			postStatusUpdate(status, null);
		}

		public static void postStatusUpdate(string status, byte[] image)
		{
			SdkRunner.Later(() =>
			{
				if (!loggedIn)
				{
					TwitterManager.OnRequestFailed("not logged in");
					return;
				}
				var post = new Post();
				post.status = status;
				post.image = image;
				posts.Add(post);
				Debug.Log("[TwitterAndroid] posted: " + status + (image == null ? "" : " (image " + image.Length + " bytes)"));
				var response = new Dictionary<string, object>();
				response.Add("id", posts.Count);
				response.Add("text", status);
				TwitterManager.OnRequestFinished(response);
			});
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(JsonConvert.SerializeObject(obj, Formatting.Indented));
		}
	}
}

namespace P31RestKit
{
	// The game only imports this namespace (FrontEnd.PuzzleMap.cs); this holder lets the import resolve.
	internal static class NamespaceHolder
	{
	}
}
