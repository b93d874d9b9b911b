// Stand-in for the Tapjoy Unity plugin (namespace TapjoyUnity, with the internal types that the
// plugin glue copied into src/TapjoyUnity uses). No network is reached: Connect succeeds on the next
// frame, placements load at once and report themselves dismissed after being shown, and the virtual
// currency balance is kept here (Tapjoy.currencyBalance, settable by tests): GetCurrencyBalance
// reports it (and OnEarnedCurrency for any rise since the last report), SpendCurrency takes from it.
using System.Collections.Generic;
using SdkStandIns;
using UnityEngine;

namespace TapjoyUnity
{
	/// <summary>
	/// The connection and balance state kept here is checked by TJPlacement.RequestContent and the
	/// currency calls only when their queued answers run on a later frame. Each answer therefore
	/// reflects the state on the frame it runs, not the state when it was called, and a call made
	/// before Connect's answer has run fails as not connected.
	/// </summary>
	public static class Tapjoy
	{
		public delegate void OnConnectSuccessHandler();
		public delegate void OnConnectFailureHandler();
		public delegate void OnGetCurrencyBalanceResponseHandler(string currencyName, int balance);
		public delegate void OnGetCurrencyBalanceResponseFailureHandler(string error);
		public delegate void OnSpendCurrencyResponseHandler(string currencyName, int balance);
		public delegate void OnSpendCurrencyResponseFailureHandler(string error);
		public delegate void OnEarnedCurrencyHandler(string currencyName, int amount);

		public static event OnConnectSuccessHandler OnConnectSuccess;
		public static event OnConnectFailureHandler OnConnectFailure;
		public static event OnGetCurrencyBalanceResponseHandler OnGetCurrencyBalanceResponse;
		public static event OnGetCurrencyBalanceResponseFailureHandler OnGetCurrencyBalanceResponseFailure;
		public static event OnSpendCurrencyResponseHandler OnSpendCurrencyResponse;
		public static event OnSpendCurrencyResponseFailureHandler OnSpendCurrencyResponseFailure;
		public static event OnEarnedCurrencyHandler OnEarnedCurrency;

		/// <summary>Test hook: the user's virtual currency balance on the (stand-in) server.</summary>
		public static int currencyBalance = 0;
		public static string currencyName = "Currency";
		/// <summary>Actions completed, and purchases tracked (as "google:&lt;sku&gt;" or "apple:&lt;product&gt;").</summary>
		public static readonly List<string> completedActions = new List<string>();
		public static readonly List<string> trackedPurchases = new List<string>();

		public static bool IsConnected { get; private set; }
		public static string sdkKey { get; private set; }
		public static bool debugEnabled { get; private set; }
		public static string userConsent { get; private set; }
		public static bool? subjectToGDPR { get; private set; }
		static int lastReportedBalance;

		public static void Connect(string key)
		{
			sdkKey = key;
			SdkRunner.Later(() =>
			{
				IsConnected = true;
				lastReportedBalance = currencyBalance;
				if (OnConnectSuccess != null)
					OnConnectSuccess();
			});
		}

		public static void SetDebugEnabled(bool enabled) { debugEnabled = enabled; }
		public static void SetUserConsent(string consent) { userConsent = consent; }
		public static void SubjectToGDPR(bool gdprApplicable) { subjectToGDPR = gdprApplicable; }

		public static void GetCurrencyBalance()
		{
			SdkRunner.Later(() =>
			{
				if (!IsConnected)
				{
					if (OnGetCurrencyBalanceResponseFailure != null)
						OnGetCurrencyBalanceResponseFailure("not connected");
					return;
				}
				int earned = currencyBalance - lastReportedBalance;
				lastReportedBalance = currencyBalance;
				if (OnGetCurrencyBalanceResponse != null)
					OnGetCurrencyBalanceResponse(currencyName, currencyBalance);
				if (earned > 0 && OnEarnedCurrency != null)
					OnEarnedCurrency(currencyName, earned);
			});
		}

		public static void SpendCurrency(int amount)
		{
			SdkRunner.Later(() =>
			{
				if (!IsConnected || amount > currencyBalance)
				{
					if (OnSpendCurrencyResponseFailure != null)
						OnSpendCurrencyResponseFailure(IsConnected ? "balance too low" : "not connected");
					return;
				}
				currencyBalance -= amount;
				lastReportedBalance = currencyBalance;
				if (OnSpendCurrencyResponse != null)
					OnSpendCurrencyResponse(currencyName, currencyBalance);
			});
		}

		public static void ActionComplete(string actionId)
		{
			completedActions.Add(actionId);
		}

		/// <summary>
		/// Only skuDetails is recorded, with purchaseData, dataSignature and campaignId ignored;
		/// the Tapjoy SDK sends all of them to its servers.
		/// </summary>
		public static void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId = null)
		{
			trackedPurchases.Add("google:" + skuDetails);
		}

		/// <summary>
		/// Only productId is recorded, and the currency, price, transaction and campaign arguments
		/// are ignored, whereas the Tapjoy SDK reports them with the purchase.
		/// </summary>
		public static void TrackPurchaseInAppleAppStore(string productId, string currencyCode, double productPrice, string transactionId, string campaignId = null)
		{
			trackedPurchases.Add("apple:" + productId);
		}
	}

	/// <summary>A purchase request from placement content; the stand-in's content never makes one.</summary>
	public class TJActionRequest
	{
	}

	public class TJPlacement
	{
		public delegate void OnRequestSuccessHandler(TJPlacement placement);
		public delegate void OnRequestFailureHandler(TJPlacement placement, string error);
		public delegate void OnContentReadyHandler(TJPlacement placement);
		public delegate void OnContentDismissHandler(TJPlacement placement);
		public delegate void OnPurchaseRequestHandler(TJPlacement placement, TJActionRequest request, string productId);

		public static event OnRequestSuccessHandler OnRequestSuccess;
		public static event OnRequestFailureHandler OnRequestFailure;
		public static event OnContentReadyHandler OnContentReady;
		public static event OnContentDismissHandler OnContentDismiss;
		public static event OnPurchaseRequestHandler OnPurchaseRequest;

		/// <summary>Names of the placements shown, oldest first.</summary>
		public static readonly List<string> shown = new List<string>();

		readonly string name;
		bool contentAvailable;
		bool contentReady;

		TJPlacement(string name)
		{
			this.name = name;
		}

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement(placementName);
		}

		public string GetName() { return name; }
		public bool IsContentAvailable() { return contentAvailable; }
		public bool IsContentReady() { return contentReady; }

		public void RequestContent()
		{
			SdkRunner.Later(() =>
			{
				if (!Tapjoy.IsConnected)
				{
					if (OnRequestFailure != null)
						OnRequestFailure(this, "not connected");
					return;
				}
				contentAvailable = true;
				if (OnRequestSuccess != null)
					OnRequestSuccess(this);
				contentReady = true;
				if (OnContentReady != null)
					OnContentReady(this);
			});
		}

		public void ShowContent()
		{
			if (!contentReady)
				return;
			contentReady = contentAvailable = false;
			shown.Add(name);
			SdkRunner.Later(() =>
			{
				if (OnContentDismiss != null)
					OnContentDismiss(this);
			});
		}
	}

	/// <summary>Base of the game's Tapjoy callbacks component.</summary>
	public abstract class TapjoyRuntimeCallbacks : MonoBehaviour
	{
		public abstract string GetFyberUserId();
	}
}

namespace TapjoyUnity.Internal
{
	using TapjoyUnity.Internal.UnityCompat;

	/// <summary>Installs the native binding; the stand-in has none, so it only records the call.</summary>
	public static class ApiBindingAndroid
	{
		public static bool installed { get; private set; }

		public static void Install()
		{
			installed = true;
		}
	}

	/// <summary>Engine accessors and scene events handed to the Tapjoy layer; the stand-in keeps the current scene.</summary>
	public static class UnityDependency
	{
		public static System.Func<int> sceneCount;
		public static System.Func<SceneCompat> GetActiveScene;
		public static System.Func<int, SceneCompat> GetSceneAt;
		public static System.Func<object, string> ToJson;

		public static SceneCompat activeScene { get; private set; }
		public static readonly List<SceneCompat> loadedScenes = new List<SceneCompat>();

		public static void OnActiveSceneChanged(SceneCompat previous, SceneCompat current)
		{
			activeScene = current;
		}

		public static void OnSceneLoaded(SceneCompat scene, int mode)
		{
			loadedScenes.Add(scene);
		}

		public static void OnSceneUnloaded(SceneCompat scene)
		{
			loadedScenes.RemoveAll(s => Equals(s.handle, scene.handle));
		}
	}
}

namespace TapjoyUnity.Internal.UnityCompat
{
	public struct SceneCompat
	{
		public readonly object handle;
		public readonly bool isValid;
		public readonly int buildIndex;
		public readonly string name;
		public readonly string path;

		public SceneCompat(object handle, bool isValid, int buildIndex, string name, string path)
		{
			this.handle = handle;
			this.isValid = isValid;
			this.buildIndex = buildIndex;
			this.name = name;
			this.path = path;
		}
	}
}
