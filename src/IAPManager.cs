/*
 * Scene component that chooses the IAP backend and relays its results to UnityEvents bound in the
 * inspector. Start removes any EditorIAP on the same object. It then adds DummyIAP when the
 * settings mark IAP disabled and UnityIAP otherwise, and initializes that backend with a null key.
 * Finally it subscribes to IAPSystem's static request, purchase and restore delegates so that
 * results invoke onRequest, onPurchase and onRestore. The backend is kept in a static field, so
 * system is shared by all instances and is null until Start has run.
 */
using UnityEngine;
using UnityEngine.Events;
using System;
using System.Collections;
using System.Collections.Generic;


public class IAPManager : MonoBehaviour
{
    [Serializable]
    public class Settings
    {
        public bool disabled;

        public bool debugLogging = true;

        public override string ToString()
        {
            // Reports only the disabled flag.
            return string.Format("[IAPManager.Settings: {0}]", disabled);
        }
    }

    [Serializable]
    public class OnRequestUnityEvent : UnityEvent<bool, string, IAP.ProductList> { }

    [Serializable]
    public class OnPurchaseUnityEvent : UnityEvent<IAP.PurchaseResult, string, IAP.Transaction> { }

    [Serializable]
    public class OnRestoreUnityEvent : UnityEvent<bool, string, IAP.TransactionList> { }

    #region Singleton
    static IAPManager _instance;

    public static IAPManager instance
    {
        get { return _instance; }
    }
    #endregion

    #region System
    static IAPSystem _system;

    public static IAPSystem system
    {
        get { return _system; }
    }
    #endregion

    [Space(20)]
    public Settings editor;
    public Settings iOS;
    public Settings android;
    public Settings wp8;
    public Settings w8;

    [Space(20)]
    public OnRequestUnityEvent onRequest;
    public OnPurchaseUnityEvent onPurchase;
    public OnRestoreUnityEvent onRestore;

    void Awake()
    {
        _instance = this;
    }

    IEnumerator Start()
    {
        string key = null;
        // The android settings are used on every platform; the editor, iOS, wp8 and w8 entries are
        // not read here.
        Settings settings = android;

        // Any EditorIAP on this object is removed before the backend below is added.
        Destroy(GetComponent<EditorIAP>());

        if (settings.disabled)
        {
            _system = gameObject.AddComponent<DummyIAP>();
        }
        else
        {
            // Only the UnityIAP path gets settings assigned, and the base END methods read
            // settings.debugLogging.
            _system = gameObject.AddComponent<UnityIAP>();
            _system.settings = settings;
        }

        _system.Init(key);

        // These handlers are added to static delegates and never removed, so they outlive this
        // component.
        IAPSystem.onRequest += (success, error, list) =>
        {
            onRequest.Invoke(success, error, list);
        };

        IAPSystem.onPurchase += (result, error, transaction) =>
        {
            onPurchase.Invoke(result, error, transaction);
        };

        IAPSystem.onRestore += (success, error, list) =>
        {
            onRestore.Invoke(success, error, list);
        };

        yield return null;
    }
}
