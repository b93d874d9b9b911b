/*
 * IAPSystem subclass with an empty region, so it keeps every base default.
 */
using UnityEngine;

public class GoogleV2IAP : IAPSystem
{
    #region IAPSystem

    #endregion
}
