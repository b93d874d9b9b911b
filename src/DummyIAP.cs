/*
 * IAP backend whose Init does nothing and whose Request, Purchase and Restore return false without
 * calling the action or raising events; IAPManager uses it when IAP is disabled.
 */
using System;

public class DummyIAP : IAPSystem
{
    public override void Init(string key = null)
    { }

    public override bool Request(string[] ids, Action<bool, string, IAP.ProductList> action = null)
    {
        return false;
    }

    public override bool Purchase(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action = null)
    {
        return false;
    }

    public override bool Restore(Action<bool, string, IAP.TransactionList> action = null)
    {
        return false;
    }
}
