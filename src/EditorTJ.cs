/*
 * Holds inspector-editable values for an editor Tapjoy system: a currency balance and an amount to
 * earn, plus per-operation start switches, frame delays and success flags.
 */
using UnityEngine;


public class EditorTJ: TJSystem {
  //currency
  [HeaderAttribute("Currency")]
  public int currencyBalance = 0;
  public int currencyToEarn = 0;

  [HeaderAttribute("Request Placement")]
  public bool requestPlacementCanBegin = true;
  /// <summary>
  /// TJManager.Start destroys this component before adding its own system.
  /// </summary>
  public int requestPlacementFramesDelay = 60;
  public bool requestPlacementSuccess = true;

  [HeaderAttribute("Show Placement")]
  public bool showPlacementCanBegin = true;

  [HeaderAttribute("Request Currency")]
  public bool requestCurrencyCanBegin = true;
  public int requestCurrencyFramesDelay = 60;
  public bool requestCurrencySuccess = true;

  [HeaderAttribute("Spend Currency")]
  public bool spendCurrencyCanBegin = true;
  public int spendCurrencyFramesDelay = 60;
  public bool spendCurrencySuccess = true;
}
