/*
 * IAPSystem subclass with an empty region, so it keeps every base default.
 */
using UnityEngine;

public class StoreKitIAP : IAPSystem {
    #region IAPSystem

    #endregion
}
