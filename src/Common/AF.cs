/*
 * Sends analytics events and Android purchase receipts to the AppsFlyer SDK. Awake registers the
 * component as the static Instance and creates one reusable dictionary. Init must run first,
 * because the tracking and receipt methods do nothing while IsInitialised is false. Init hands the
 * google credentials to the SDK, registers the in-app validation listener and adds a callbacks
 * child object. The params overload of TrackRichEvent packs alternating key/value arguments into
 * the shared dictionary and passes it to the dictionary overload.
 */
using Prime31;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace Common
{
    /// <summary>
    /// AppsFlyer API wrapper.
    /// </summary>
    public class AF : MonoBehaviour
    {
        [SerializeField] private Credentials iOS;
        [SerializeField] private Credentials amazon;
        [SerializeField] private Credentials google;

        public static AF Instance { get; private set; }
        public static event System.Action<string> OnValidPurchase;

        /// <summary>
        /// Shared by every TrackRichEvent call that needs a dictionary and cleared before each
        /// fill, so its contents only hold for the current call.
        /// </summary>
        Dictionary<string, string> dic;

        public bool IsInitialised { get; private set; }

        /// <summary>
        /// Always the google dev key, whatever the platform.
        /// </summary>
        public string Key { get { return this.google.key; } }

        private void Awake()
        {
            Instance = this;
            this.dic = new Dictionary<string, string>();

            this.IsInitialised = false;
        }

        public void Init(bool isDebug, bool isSandbox)
        {
            // The callback object name given here is the same name passed when the child is
            // created at the end of Init.
            AppsFlyer.init(this.google.key, "AppsFlyerTrackerCallbacks");
            AppsFlyer.setAppID(this.google.id);
            AppsFlyer.setIsDebug(isDebug);

            AppsFlyer.createValidateInAppListener("AppsFlyerTrackerCallbacks", "onInAppBillingSuccess", "onInAppBillingFailure");

            this.IsInitialised = true;
            this.gameObject.CreateChildAndAddComponent<AppsFlyerTrackerCallbacks>("AppsFlyerTrackerCallbacks");
        }

        public void ValidateReceipt(string product, string purchaseData, string signature, string price, string currency,
            Dictionary<string, string> parameters)
        {
            // Before Init the receipt is dropped without any notice.
            if (this.IsInitialised)
                AppsFlyer.validateReceipt(AndroidUtils.licenseKey, purchaseData, signature, price, currency, parameters);
        }

        private void onInAppBillingSuccess()
        {
            UnityEngine.Debug.Log("AW OUT Appsflyer validation success");
        }

        private void onInAppBillingFailure()
        {
            UnityEngine.Debug.Log("AW OUT Appsflyer validation failure");
        }

        /// <summary>
        /// For general purpose use
        /// </summary>
        public void TrackRichEvent(string name, Dictionary<string, string> parameters)
        {
            if (this.IsInitialised)
            {
                // A null dictionary becomes the cleared shared one, so the SDK always receives a
                // dictionary.
                if (parameters == null)
                {
                    this.dic.Clear();
                    parameters = this.dic;
                }
                AppsFlyer.trackRichEvent(name, parameters);
            }
        }

        public void TrackRichEvent(string name, params object[] parameters)
        {
            if (this.IsInitialised)
            {
                // Counts whole pairs only: five arguments give len 2, and the fifth is ignored.
                int len = parameters == null ? 0 : parameters.Length / 2;
                if (len == 0)
                {
                    this.dic.Clear();
                    TrackRichEvent(name, this.dic);
                    return;
                }
                this.dic.Clear();
                for (int i = 0; i < len; i++)
                {
                    object key = parameters[i * 2];
                    object value = parameters[i * 2 + 1];
                    // A non-string key becomes null and makes Add throw, as does a repeated key; a
                    // null value throws on ToString.
                    this.dic.Add(key as string, value.ToString());
                }
                TrackRichEvent(name, this.dic);
            }
        }

        private void InAppBillingSuccess()
        {
            // Subscribers get null rather than a product id.
            if (OnValidPurchase != null)
                OnValidPurchase(null);
        }

        private void ReceivedConversionData(string json)
        {
            JsonUtility.FromJson<ReceivedConversionDataObject>(json);
        }

        /// <summary>
        /// Compiled in only for the editor and development builds; elsewhere calls to it are
        /// removed.
        /// </summary>
        [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
        private void DumpDic(Dictionary<string, string> dic)
        {
            Utils.logObject(dic);
        }

        [System.Serializable]
        private class Credentials
        {
            [Header("Dev key (found under SDK Integration in dashboard)")]
            public string key = "";
            [Header("App store id (iOS) / Package name (Android)")]
            public string id = "";
        }

        /// <summary>
        /// Disregards unnecessary fields.
        /// </summary>
		public class ReceivedConversionDataObject
        {
            /// <summary>
            /// Field names match the JSON keys JsonUtility reads; other keys in the payload are
            /// skipped.
            /// </summary>
            public string af_status;
            public string af_message;
            public string media_source;
            public string campaign;
        }
    }
}
