/*
 * Each operation is split across two calls: the public method starts it and a store callback
 * finishes it. AddProducts either initialises Unity Purchasing, parking its continuation in
 * onProductsReady until OnInitialized or OnInitializeFailed runs it, or fetches the extra products
 * on the live controller. ProcessPurchase routes each incoming purchase to the pending Purchase,
 * to the restored list while a Restore runs, or to OnOtherTransaction. Restore reports false until
 * a Request or Purchase has initialised the store, since it needs the controller and extensions.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using System;
using System.Collections.Generic;

/**
 * The IAP back end over Unity IAP (Google Play). Unity IAP must know the products before it sells
 * them, so Request and Purchase first hand their ids to the store (initialising it the first time;
 * the game's specials, Exchange's lasting purchases, as non-consumables, the rest as consumables);
 * Restore asks the Google Play extension to replay the owned purchases. Results reach the IAPSystem
 * END helpers through the IStoreListener callbacks. One operation runs at a time.
 */
public class UnityIAP : IAPSystem, IStoreListener
{
    /// <summary>
    /// Null until the first successful initialisation; AddProducts and Restore branch on it.
    /// </summary>
    IStoreController controller;
    IExtensionProvider extensions;
    /// <summary>
    /// Continuation of the pending initialisation; ProductsReady runs it once and clears it.
    /// </summary>
    Action<bool, string> onProductsReady;
    /// <summary>
    /// Non-null only while a Restore runs; ProcessPurchase collects replayed purchases into it.
    /// </summary>
    IAP.TransactionList restored;

    #region IAPSystem
    public override void Init(string key)
    {
        INIT(key);
    }

    public override bool Request(string[] ids, Action<bool, string, IAP.ProductList> action)
    {
        if (isOperationInProgress)
            return false;

        REQUEST_BEGIN(ids, action);

        var definitions = new HashSet<ProductDefinition>();
        // An id for which Exchange returns a special number of 0 or more is registered as
        // non-consumable; any negative number makes it consumable.
        foreach (string id in ids)
            definitions.Add(new ProductDefinition(id, Exchange.comp.GetSpecialNumberForItemID(id) >= 0 ? ProductType.NonConsumable : ProductType.Consumable));

        AddProducts(definitions, (success, error) =>
        {
            // ToProductList skips ids the store does not know or will not sell, so the list can be
            // shorter than ids; on failure it is null.
            REQUEST_END(success, error, success ? ToProductList(ids) : null);
        });

        return true;
    }

    public override bool Purchase(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action)
    {
        if (isOperationInProgress || product == null)
            return false;

        PURCHASE_BEGIN(product, action);

        // Subscription wins when both flags are set; neither flag gives a consumable.
        ProductType type = product.isSubscription ? ProductType.Subscription : product.isNonConsumable ? ProductType.NonConsumable : ProductType.Consumable;
        var definitions = new HashSet<ProductDefinition>();
        definitions.Add(new ProductDefinition(product.id, type));

        AddProducts(definitions, (success, error) =>
        {
            // InitiatePurchase only starts the store flow; the result arrives later through
            // ProcessPurchase or OnPurchaseFailed.
            if (success)
                controller.InitiatePurchase(product.id);
            else
                PURCHASE_END(IAP.PurchaseResult.Failed, error, null);
        });

        return true;
    }

    public override bool Restore(Action<bool, string, IAP.TransactionList> action)
    {
        if (isOperationInProgress || controller == null)
            return false;

        RESTORE_BEGIN(action);

        // A fresh list is set before the store replays purchases, so ProcessPurchase can tell
        // replayed ones from others.
        restored = new IAP.TransactionList();
        extensions.GetExtension<IGooglePlayStoreExtensions>().RestoreTransactions(success =>
        {
            // The list is taken and the field cleared before RESTORE_END, so purchases arriving
            // afterwards no longer land in it.
            IAP.TransactionList list = restored;
            restored = null;
            RESTORE_END(success, success ? "" : "restore failed", list);
        });

        return true;
    }
    #endregion

    #region IStoreListener
    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        // Stored before ProductsReady so the continuation, such as a Purchase's InitiatePurchase,
        // finds the controller set.
        this.controller = controller;
        this.extensions = extensions;
        ProductsReady(true, "");
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        ProductsReady(false, error.ToString());
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
    {
        var transaction = new IAP.Transaction();
        transaction.productId = e.purchasedProduct.definition.id;
        transaction.transactionId = e.purchasedProduct.transactionID;
        transaction.receipt = e.purchasedProduct.receipt;
        transaction.quantity = 1;

        // Only a matching product id counts as the pending purchase: during a Purchase of A, a
        // purchase of B goes to OnOtherTransaction.
        if (currentOperation == Operation.Purchase && productBeingPurchased != null && productBeingPurchased.id == transaction.productId)
            PURCHASE_END(IAP.PurchaseResult.Succeeded, "", transaction);
        else if (currentOperation == Operation.Restore && restored != null)
            restored.Add(transaction);
        else
            OnOtherTransaction(transaction);

        // Complete tells Unity IAP the purchase is finished, so it is not delivered again as
        // pending.
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(UnityEngine.Purchasing.Product product, PurchaseFailureReason reason)
    {
        // Failures arriving outside a Purchase are ignored.
        if (currentOperation != Operation.Purchase)
            return;

        // Only a user cancel maps to Cancelled; every other reason is Failed, with the reason's
        // name as the error text.
        PURCHASE_END(reason == PurchaseFailureReason.UserCancelled ? IAP.PurchaseResult.Cancelled : IAP.PurchaseResult.Failed, reason.ToString(), null);
    }
    #endregion

    void AddProducts(HashSet<ProductDefinition> definitions, Action<bool, string> action)
    {
        // The first call initialises Unity Purchasing with just these definitions; later calls add
        // to the live controller.
        if (controller == null)
        {
            onProductsReady = action;
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var d in definitions)
                builder.AddProduct(d.id, d.type);
            UnityPurchasing.Initialize(this, builder);
        }
        else
        {
            // Both outcomes reach action directly; the failure reason's name becomes the error
            // text.
            controller.FetchAdditionalProducts(definitions, () => action(true, ""), reason => action(false, reason.ToString()));
        }
    }

    void ProductsReady(bool success, string error)
    {
        // Taken and cleared before the call, so a second initialisation callback cannot run the
        // same continuation twice.
        Action<bool, string> action = onProductsReady;
        onProductsReady = null;
        if (action != null)
            action(success, error);
    }

    IAP.ProductList ToProductList(string[] ids)
    {
        var list = new IAP.ProductList();
        foreach (string id in ids)
        {
            UnityEngine.Purchasing.Product p = controller.products.WithID(id);
            // Unknown ids and products not available to purchase are left out.
            if (p == null || !p.availableToPurchase)
                continue;

            var product = new IAP.Product();
            product.id = id;
            product.title = p.metadata.localizedTitle;
            product.description = p.metadata.localizedDescription;
            // localizedPrice is a decimal turned to text in the current culture, so the same price
            // can read 0.99 or 0,99.
            product.price = p.metadata.localizedPrice.ToString();
            product.currencyCode = p.metadata.isoCurrencyCode;
            product.formattedPrice = p.metadata.localizedPriceString;
            product.hasReceipt = p.hasReceipt;
            product.isNonConsumable = p.definition.type == ProductType.NonConsumable;
            product.isSubscription = p.definition.type == ProductType.Subscription;
            list.Add(product);
        }
        return list;
    }
}
