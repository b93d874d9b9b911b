/*
 * Declares inspector fields (begin flags, wait frame counts, results and restore product ids for
 * each operation) and no methods; IAPManager.Start destroys this component.
 */
using UnityEngine;

public class EditorIAP : IAPSystem
{
    public bool ProductsAreInvalid;

    public bool requestBegin = true;
    public int requestWaitFrames = 60;
    public bool requestResult = true;

    public bool purchaseBegin = true;
    public int purchaseWaitFrames = 60;
    public IAP.PurchaseResult purchaseResult;

    public bool restoreBegin = true;
    public int restoreWaitFrames = 60;
    public bool restoreResult = true;
    public string[] restoreProducts;
}
