/*
 * Base class for in-app purchase backends that tracks one current operation per instance and
 * routes each result first to a per-call action and then to static listeners. A subclass calls
 * REQUEST_BEGIN, PURCHASE_BEGIN or RESTORE_BEGIN when it starts an operation, which stores the
 * caller's action and raises onOperationBegan. It later calls the matching END method, which
 * invokes the stored action, then the static onRequest, onPurchase or onRestore, then
 * onOperationEnded. The static delegates and events are shared by every backend, while
 * currentOperation, productBeingPurchased and the stored actions belong to one instance.
 * OnOtherTransaction and OnPurchaseDeferred forward to their events without touching operation
 * state.
 */
using UnityEngine;
using System;

/**
 * Provides access to the IAP component.
 */
public abstract class IAPSystem : MonoBehaviour
{
    public enum Operation
    {
        None,
        Request,
        Purchase,
        Restore
    }

    #region Properties

    #region Static
    /// <summary>
    /// These are plain static fields, so any code can assign or clear them, not only add handlers.
    /// </summary>
    public static Action<Operation> onOperationBegan;
    public static Action<Operation> onOperationEnded;

    public static Action<bool, string, IAP.ProductList> onRequest;
    public static Action<IAP.PurchaseResult, string, IAP.Transaction> onPurchase;
    public static Action<bool, string, IAP.TransactionList> onRestore;

    public static event Action<IAP.Transaction> OnOtherTransactionEvent;

    public static event Action<string> OnPurchaseDeferredEvent;
    #endregion

    #region IAP
    public Operation currentOperation
    {
        get { return _currentOperation; }
    }

    public bool isOperationInProgress
    {
        get { return _currentOperation != Operation.None; }
    }

    public bool isDummy
    {
        // Uses an exact type check, so a subclass of DummyIAP would not count.
        get { return GetType() == typeof(DummyIAP); }
    }

    #endregion

    #region Instance
    /// <summary>
    /// Must be set before any END method or OnOtherTransaction runs, because they read
    /// settings.debugLogging.
    /// </summary>
    public IAPManager.Settings settings
    {
        get;
        set;
    }

    Operation _currentOperation;

    public IAP.Product productBeingPurchased
    {
        get;
        private set;
    }

    Action<bool, string, IAP.ProductList> _requestAction;
    Action<IAP.PurchaseResult, string, IAP.Transaction> _purchaseAction;
    Action<bool, string, IAP.TransactionList> _restoreAction;
    #endregion

    #endregion

    protected virtual void Awake()
    { }

    public virtual void Init(string key)
    { }

    /**
     * Begin a product request.
     */
    public virtual bool Request(string[] ids, Action<bool, string, IAP.ProductList> action)
    {
        // The base Request, Purchase and Restore return false without calling the action or
        // raising any event.
        return false;
    }

    /**
     * Begin a product purchase.
     */
    public virtual bool Purchase(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action)
    {
        return false;
    }

    /**
     * Restore purchases.
     */
    public virtual bool Restore(Action<bool, string, IAP.TransactionList> action)
    {
        return false;
    }

    #region Debug
    protected void INIT(string key)
    {
    }

    protected void REQUEST_BEGIN(string[] ids, Action<bool, string, IAP.ProductList> action = null)
    {
        string idsString = "";
        foreach (string id in ids)
        {
            idsString += id;
            idsString += " ";
        }


        // Nothing checks isOperationInProgress, so beginning while another operation runs replaces
        // currentOperation and, for the same kind of operation, the stored action.
        OnOperationBegan(Operation.Request);

        _requestAction = action;
    }

    protected void REQUEST_END(bool success, string error, IAP.ProductList list)
    {
        bool debugLogging = settings.debugLogging;

        // The caller's action runs before the static broadcast and is not cleared afterwards, so
        // it stays stored until the next begin.
        if (_requestAction != null)
            _requestAction(success, error, list);

        if (onRequest != null)
            onRequest(success, error, list);

        OnOperationEnded(Operation.Request);
    }

    protected void PURCHASE_BEGIN(IAP.Product product, Action<IAP.PurchaseResult, string, IAP.Transaction> action = null)
    {

        OnOperationBegan(Operation.Purchase);

        // Set after onOperationBegan is raised, so handlers of that delegate still see the
        // previous product.
        productBeingPurchased = product;
        _purchaseAction = action;
    }

    protected void PURCHASE_END(IAP.PurchaseResult result, string error, IAP.Transaction transaction)
    {
        bool debugLogging = settings.debugLogging;

        if (_purchaseAction != null)
            _purchaseAction(result, error, transaction);

        if (onPurchase != null)
            onPurchase(result, error, transaction);

        // Cleared after the callbacks so they can still read productBeingPurchased.
        productBeingPurchased = null;

        OnOperationEnded(Operation.Purchase);
    }

    protected void RESTORE_BEGIN(Action<bool, string, IAP.TransactionList> action = null)
    {

        OnOperationBegan(Operation.Restore);
        _restoreAction = action;
    }

    protected void RESTORE_END(bool success, string error, IAP.TransactionList list)
    {
        // When debug logging is on, the list is enumerated, so it must be non-null.
        if (settings.debugLogging)
        {
            foreach (IAP.Transaction t in list)
            {
            }
        }

        if (_restoreAction != null)
            _restoreAction(success, error, list);

        if (onRestore != null)
            onRestore(success, error, list);

        OnOperationEnded(Operation.Restore);
    }

    protected void OnOtherTransaction(IAP.Transaction transaction)
    {
        bool debugLogging = settings.debugLogging;

        if (OnOtherTransactionEvent != null)
            OnOtherTransactionEvent(transaction);
    }

    protected void OnPurchaseDeferred(string productId)
    { 
        if(OnPurchaseDeferredEvent!=null)
            OnPurchaseDeferredEvent(productId);
    }
    #endregion

    #region Notifications
    void OnOperationBegan(Operation operation)
    {
        _currentOperation = operation;

        if (onOperationBegan != null)
            onOperationBegan(operation);
    }

    void OnOperationEnded(Operation operation)
    {
        // Ending an operation that is not current leaves currentOperation unchanged. For example,
        // a Request ending during a Purchase leaves Purchase in progress, but onOperationEnded
        // still fires.
        if (_currentOperation == operation)
            _currentOperation = Operation.None;

        if (onOperationEnded != null)
            onOperationEnded(operation);
    }
    #endregion
}
