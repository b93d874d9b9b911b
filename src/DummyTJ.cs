/*
 * Implements every TJSystem operation as a no-op: each bool method returns false and each void
 * method, Init included, does nothing, so callers see every request refused and no connection is
 * started.
 */
using System;

public class DummyTJ: TJSystem {
	//----------------------------
	public override void SetUserConsent(bool consent, bool? subjectToGDPR = null) {
	}

	/// <summary>
	/// False here means the request was not started, the same result CommonTJ2 gives on refusal, so
	/// the completion callback is not called.
	/// </summary>
	public override bool RequestPlacement(string placement, Action<bool, string> onCompletionAction = null) {
		return false;
	}

	public override bool IsPlacementAvailable(string placement) {
		return false;
	}

	public override bool ShowPlacement(string placement, Action<string> onCompletionAction = null) {
		return false;
	}

	public override bool RequestCurrencyBalance(Action<bool, string, int> onCompletionAction = null) {
		return false;
	}

	public override bool SpendCurrency(int amount) {
		return false;
	}

	public override bool ActionComplete(string action) {
		return false;
	}

  public override void TrackPurchaseInGooglePlayStore(string skuDetails, string purchaseData, string dataSignature, string campaignId = null) {
  }

  public override void TrackPurchaseInAppleAppStore(string productId, string currencyCode, double productPrice, string transactionId, string campaignId = null) {
  }

  //PROTECTED
  protected override void Init(TJManager.Config config) {
	}
}
