/*
 * Base class for the TJ back ends: placements (request, check, show), the virtual currency
 * (balance, spend), completed actions and purchase tracking. Its public methods are virtual
 * defaults that request nothing and report false. Subclasses wrap each network operation in one
 * of the protected BEGIN/END pairs: BEGIN raises the matching flag, END lowers it and invokes the
 * callback handed to it. A currency balance, when it arrives, is also reported to the static
 * onCurrencyBalanceReceived. The helpers read config, so a config must be set before any of them
 * runs.
 */
using System;
using UnityEngine;

public abstract class TJSystem : MonoBehaviour
{
	/// <summary>
	/// Receives the success flag, the currency name (the error when it failed) and the balance.
	/// </summary>
	public static event Action<bool, string, int> onCurrencyBalanceReceived;

	public TJManager.Config config { get; set; }

	protected bool? userConsent;

	public bool isInitialised { get; private set; }
	public bool isRequestingPlacement { get; private set; }
	public bool isShowingPlacement { get; private set; }
	public bool isRequestingCurrencyBalance { get; private set; }
	public bool isSpendingCurrency { get; private set; }

	/// <summary>
	/// True only when the runtime type is exactly DummyTJ.
	/// </summary>
	public bool isDummy { get { return this.GetType() == typeof(DummyTJ); } }

	public void Init()
	{
		Init(config);
	}

	public virtual void SetUserConsent(bool consent, bool? subjectToGDPR = null)
	{
	}

	public virtual bool RequestPlacement(string placement, Action<bool, string> onCompletionAction = null)
	{
		return false;
	}

	public virtual bool IsPlacementAvailable(string placement)
	{
		return false;
	}

	public virtual bool ShowPlacement(string placement, Action<string> onCompletionAction = null)
	{
		return false;
	}

	public virtual bool RequestCurrencyBalance(Action<bool, string, int> onCompletionAction = null)
	{
		return false;
	}

	public virtual bool SpendCurrency(int amount)
	{
		return false;
	}

	public virtual bool ActionComplete(string action)
	{
		return false;
	}

	public virtual void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId = null)
	{
	}

	public virtual void TrackPurchaseInAppleAppStore(string productId, string currencyCode, double productPrice, string transactionId, string campaignId = null)
	{
	}

	protected virtual void Init(TJManager.Config config)
	{
	}

	void LOG(string s)
	{
		if (config != null && config.debugLogging)
			Debug.Log("[TJ] " + s);
	}

	protected void SET_USER_CONSENT(bool consent, bool? subjectToGDPR)
	{
		LOG("SetUserConsent " + consent + " " + subjectToGDPR);
		userConsent = consent;
	}

	protected void INIT_BEGIN(TJManager.Config config)
	{
		LOG("Init " + config);
	}

	protected void INIT_END(bool success)
	{
		LOG("Init done " + success);
		isInitialised = success;
	}

	protected void REQUEST_PLACEMENT_BEGIN(string placement)
	{
		LOG("RequestPlacement " + placement);
		isRequestingPlacement = true;
	}

	protected void REQUEST_PLACEMENT_END(string placement, bool success, Action<bool, string> action)
	{
		LOG("RequestPlacement done " + placement + " " + success);
		isRequestingPlacement = false;
		if (action != null) action(success, placement);
	}

	protected void SHOW_PLACEMENT_BEGIN(string placement)
	{
		LOG("ShowPlacement " + placement);
		isShowingPlacement = true;
	}

	protected void SHOW_PLACEMENT_END(string placement, Action<string> action)
	{
		LOG("ShowPlacement done " + placement);
		isShowingPlacement = false;
		if (action != null) action(placement);
	}

	protected void REQUEST_CURRENCY_BALANCE_BEGIN()
	{
		LOG("RequestCurrencyBalance");
		isRequestingCurrencyBalance = true;
	}

	protected void REQUEST_CURRENCY_BALANCE_END(bool success, string error, string currency, int balance, Action<bool, string, int> action)
	{
		LOG("RequestCurrencyBalance done " + success + " " + error + " " + currency + " " + balance);
		isRequestingCurrencyBalance = false;
		string s = success ? currency : error;
		if (action != null) action(success, s, balance);
		if (onCurrencyBalanceReceived != null) onCurrencyBalanceReceived(success, s, balance);
	}

	protected void SPEND_CURRENCY_BEGIN(int amount)
	{
		LOG("SpendCurrency " + amount);
		isSpendingCurrency = true;
	}

	protected void SPEND_CURRENCY_END(bool success, string error)
	{
		LOG("SpendCurrency done " + success + " " + error);
		isSpendingCurrency = false;
	}

	protected void CURRENCY_EARNED(int amount)
	{
		LOG("Currency earned " + amount);
	}

	protected void ACTION_COMPLETE(string action)
	{
		LOG("ActionComplete " + action);
	}

	protected void ON_PURCHASE_REQUEST(string placement, string productId)
	{
		LOG("Purchase request " + placement + " " + productId);
	}

	protected void TRACK_PURCHASE_IN_GOOGLE_PLAY_STORE(string skuDetails, string purchaseData, string dataSignature, string campaignId)
	{
		LOG("TrackPurchaseInGooglePlayStore " + skuDetails);
	}

	protected void TRACK_PURCHASE_IN_APPLE_APP_STORE(string productId, string currencyCode, double productPrice, string transactionId, string campaignId)
	{
		LOG("TrackPurchaseInAppleAppStore " + productId);
	}
}
