/*
 * Routes TJSystem operations to the Tapjoy plugin. Most public calls first check that Tapjoy is
 * connected and the system initialised, then report through an upper-case base hook and call
 * Tapjoy. Asynchronous calls attach local handlers to Tapjoy's static events and detach them
 * through a shared cleanUp delegate once the matching result arrives. Placements are created once
 * per name and cached for request, check and show. Initialisation runs as a coroutine that holds
 * the connect call until userConsent has a value.
 */
using UnityEngine;

using System;
using System.Collections.Generic;
using System.Collections;
using TapjoyUnity;

public class CommonTJ2: TJSystem {
  Dictionary<string, TJPlacement> placements = new Dictionary<string, TJPlacement>();

  public override void SetUserConsent(bool consent, bool? subjectToGDPR = null) {
    SET_USER_CONSENT(consent, subjectToGDPR);
    // Tapjoy takes consent as the string "1" or "0"; the GDPR flag is forwarded only when the
    // caller supplied one.
    Tapjoy.SetUserConsent(consent ? "1" : "0");
    if (subjectToGDPR != null) {
      Tapjoy.SubjectToGDPR(subjectToGDPR.Value);
    }
  }

  public override bool RequestPlacement(string placementName, Action<bool, string> onCompletionAction = null) {
    // Refused while a placement request is flagged or when content for this name is already ready,
    // so a ready placement is shown rather than fetched again.
    if (!Tapjoy.IsConnected || !isInitialised || isRequestingPlacement || IsPlacementAvailable(placementName))
      return false;

    REQUEST_PLACEMENT_BEGIN(placementName);

    TJPlacement placement = GetPlacement(placementName);

    if (placement == null) {
      // CreatePlacement returns null when Tapjoy cannot create the placement, and the request is
      // then refused.
      placement = CreatePlacement(placementName);

      if (placement == null)
        return false;
    }

		// Declared before the handlers so each lambda can capture it; it is assigned once all
		// three exist and detaches them together.
		Action cleanUp = null;


		// The Tapjoy events are static and fire for every placement, so each handler ignores other
		// names; content-ready ends the request with the placement's readiness.
		TJPlacement.OnContentReadyHandler contentReady = (TJPlacement p) => {
			if (p.GetName() == placementName) {
				REQUEST_PLACEMENT_END(placementName, p.IsContentReady(), onCompletionAction);
				cleanUp();
			}
		};

		TJPlacement.OnRequestSuccessHandler requestSucceeded = (TJPlacement p) => {
			if (p.GetName() == placementName) {
				// A success with content still to come is left for the content-ready handler; only
				// a success with no content ends here, as a failure.
				if (!p.IsContentAvailable()) {
					REQUEST_PLACEMENT_END(placementName, false, onCompletionAction);
					cleanUp();
				}
			}
		};

		TJPlacement.OnRequestFailureHandler requestFailed = (TJPlacement p, string error) => {
			if (p.GetName() == placementName) {
				REQUEST_PLACEMENT_END(placementName, false, onCompletionAction);
				cleanUp();
			}
		};

		cleanUp = () => { 
			TJPlacement.OnContentReady -= contentReady;
			TJPlacement.OnRequestSuccess -= requestSucceeded;
			TJPlacement.OnRequestFailure -= requestFailed;
		};

		TJPlacement.OnContentReady += contentReady;
		TJPlacement.OnRequestSuccess += requestSucceeded;
		TJPlacement.OnRequestFailure += requestFailed;

		placement.RequestContent();

		return true;
	}

  public override bool IsPlacementAvailable(string placementName) {
    if (!Tapjoy.IsConnected || !isInitialised)
      return false;

    TJPlacement placement = GetPlacement(placementName);

    // True only when a cached placement exists and Tapjoy reports its content ready; an unknown
    // name gives false.
    return placement != null && placement.IsContentReady();
  }

  public override bool ShowPlacement(string placementName, Action<string> onCompletionAction = null) {
    if (!Tapjoy.IsConnected || !isInitialised || !IsPlacementAvailable(placementName))
      return false;

    SHOW_PLACEMENT_BEGIN(placementName);

		Action cleanUp = null;

		// The show ends only when the content is dismissed, not when it opens.
		TJPlacement.OnContentDismissHandler closed = (TJPlacement p) => {
			if (p.GetName() == placementName) {
				SHOW_PLACEMENT_END(placementName, onCompletionAction);
				cleanUp();
			}
		};
		
		cleanUp = () => {
			TJPlacement.OnContentDismiss -= closed; 
		};

		TJPlacement.OnContentDismiss += closed;

		GetPlacement(placementName).ShowContent();

		return true;
	}

  public override bool RequestCurrencyBalance(Action<bool, string, int> onCompletionAction = null) {
    if (!Tapjoy.IsConnected || !isInitialised || isRequestingCurrencyBalance)
      return false;

    REQUEST_CURRENCY_BALANCE_BEGIN();

		Action cleanUp = null;

		// Success passes an empty error string; failure passes the error with an empty currency
		// name and a zero balance.
		Tapjoy.OnGetCurrencyBalanceResponseHandler succeeded = (string currency, int balance) => {
			REQUEST_CURRENCY_BALANCE_END(true, "", currency, balance, onCompletionAction);
			cleanUp();
		};

		Tapjoy.OnGetCurrencyBalanceResponseFailureHandler failed = (string error) => {
			REQUEST_CURRENCY_BALANCE_END(false, error, "", 0, onCompletionAction);
			cleanUp();
		};
		
		cleanUp = () => {
			Tapjoy.OnGetCurrencyBalanceResponse -= succeeded;
			Tapjoy.OnGetCurrencyBalanceResponseFailure -= failed;
		};

		Tapjoy.OnGetCurrencyBalanceResponse += succeeded;
		Tapjoy.OnGetCurrencyBalanceResponseFailure += failed;

    Tapjoy.GetCurrencyBalance();

		return true;
  }

  public override bool SpendCurrency(int amount) {
    if (!Tapjoy.IsConnected || !isInitialised || isSpendingCurrency)
      return false;

    SPEND_CURRENCY_BEGIN(amount);

		Action cleanUp = null;

		// The spend response's currency and new balance are dropped; only success or the error
		// text reaches the end hook.
		Tapjoy.OnSpendCurrencyResponseHandler succeeded = (string currency, int balance) => {
			SPEND_CURRENCY_END(true, "");
			cleanUp();
		};

		Tapjoy.OnSpendCurrencyResponseFailureHandler failed = (string error) => {
			SPEND_CURRENCY_END(false, error);
			cleanUp();
		};
		
		cleanUp = () => {
			Tapjoy.OnSpendCurrencyResponse -= succeeded;
			Tapjoy.OnSpendCurrencyResponseFailure -= failed;
		};

		Tapjoy.OnSpendCurrencyResponse += succeeded;
		Tapjoy.OnSpendCurrencyResponseFailure += failed;
    
    Tapjoy.SpendCurrency(amount);

		return true;
  }

  public override bool ActionComplete(string action) {
    if (!Tapjoy.IsConnected || !isInitialised)
      return false;

    ACTION_COMPLETE(action);

    Tapjoy.ActionComplete(action);

    return true;
  }

  public override void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId = null) {
    if (!Tapjoy.IsConnected || !isInitialised)
      return;

    TRACK_PURCHASE_IN_GOOGLE_PLAY_STORE(skuDetails, purchaseData, dataSignature, campaignId);

    Tapjoy.TrackPurchaseInGooglePlayStore(skuDetails, purchaseData, dataSignature, campaignId);
  }

  public override void TrackPurchaseInAppleAppStore(string productId, string currencyCode, double productPrice, string transactionId, string campaignId = null) {
    if (!Tapjoy.IsConnected || !isInitialised)
      return;

    TRACK_PURCHASE_IN_APPLE_APP_STORE(productId, currencyCode, productPrice, transactionId, campaignId);

    Tapjoy.TrackPurchaseInAppleAppStore(productId, currencyCode, productPrice, transactionId, campaignId);
  }

  protected override void Init(TJManager.Config config) {
        // InitCR reads the config member rather than this argument.
        StartCoroutine(InitCR());
    }

    private IEnumerator InitCR(){
         INIT_BEGIN(config);

		// Earned-currency events are attached here for the life of the component and are not
		// detached.
		Tapjoy.OnEarnedCurrency += CurrencyEarned;

		Action cleanUp = null;

		Tapjoy.OnConnectSuccessHandler succeeded = () => {
			INIT_END(true);
			cleanUp();
		};

		Tapjoy.OnConnectFailureHandler failed = () => {
			INIT_END(false);
			cleanUp();
		};
		
		cleanUp = () => {
			Tapjoy.OnConnectSuccess -= succeeded;
			Tapjoy.OnConnectFailure -= failed;
		};
		
		Tapjoy.OnConnectSuccess += succeeded;
		Tapjoy.OnConnectFailure += failed;

        // Waits one frame at a time until userConsent has a value, then one more frame before
        // connecting.
        while (userConsent == null) {
            yield return null;
        }
        yield return null;

		Tapjoy.Connect(config.appId);

		Tapjoy.SetDebugEnabled (false);

		// Purchase requests from any placement are forwarded with the placement name and product
		// id; the action request object is not passed on.
		TJPlacement.OnPurchaseRequest += (TJPlacement placement, TJActionRequest request, string productId) =>
		{
			ON_PURCHASE_REQUEST(placement.GetName(), productId);
		};
	}

	private void CurrencyEarned(string currencyName, int amount) {
    // Only the amount is forwarded; the currency name is dropped.
    CURRENCY_EARNED(amount);
  }

  private TJPlacement CreatePlacement(string placementName) {
    TJPlacement p = GetPlacement(placementName);

    // Returns null for a name already cached, so callers check GetPlacement first, as
    // RequestPlacement does.
    if (p != null)
      return null;

    p = TJPlacement.CreatePlacement(placementName);

    if (p == null)
      return null;

    placements.Add(placementName, p);

    return p;
  }

  private TJPlacement GetPlacement(string placementName) {
    TJPlacement p = null;

    if (placements.TryGetValue(placementName, out p))
      return p;

    return null;
  }
}
