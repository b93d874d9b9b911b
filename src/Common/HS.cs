/*
 * Drives the Helpshift SDK on Android and turns its callbacks into static C# events. Start fetches
 * the SDK, installs it with a fixed option set and asks whether a conversation is active. The show
 * methods then open FAQ or conversation screens, each with a freshly built option dictionary. The
 * SDK's replies arrive at the lowercase methods in the EVENTS region, which update IsSessionActive
 * and IsConversationActive and raise the matching events through the MY EVENTS helpers. Instance
 * is set in Awake and cleared in OnDestroy, and the object survives scene loads. The show methods
 * use the SDK handle obtained in Start, so Start has to run before them.
 */
using Helpshift;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using ExceptionExtensions = Toolbox.ExceptionExtensions;
using Debug = UnityEngine.Debug;

namespace Common
{
    /// <summary>
    /// Helpshift API wrapper (Android only).  You need to integrate the Helpshift SDK though.
    /// </summary>
    public class HS : MonoBehaviour
    {
        private const string GameObjectName = "[HS (Helpshift)]";

        /// <summary>
        /// Assigned in Start; null until then.
        /// </summary>
        private HelpshiftSdk sdk;
        [SerializeField] private string apiKey;
        /// <summary>
        /// Passed to install together with apiKey and the android app id.
        /// </summary>
        [SerializeField] private string domainName = "valterix.helpshift.com";
        /// <summary>
        /// Sent to install as "supportedFileFormats".
        /// </summary>
        [SerializeField] private string[] supportedFileExtensions = new string[] { "json" };

        /// <summary>
        /// Only android.appId is read by the code here.
        /// </summary>
        [SerializeField] private Settings iOS;
        [SerializeField] private Settings android;
        /// <summary>
        /// Read only by the one-argument CreateDictionary; the install options always send "no".
        /// </summary>
        [SerializeField] private bool iPadFullScreen;

        public static HS Instance { get; private set; }

        public static event Action OnSessionBeganEvent;
        public static event Action OnSessionEndedEvent;
        public static event Action<int> OnReceivedUnreadMessageCountEvent;
        public static event Action<int> OnReceivedInAppNotificationCountEvent;
        /// <summary>
        /// File path to image attachment
        /// </summary>
        public static event Action<string> OnClickedAttachmentEvent;
        /// <summary>
        /// Json text, filename and index of how many times the attachment was double-clicked
        /// </summary>
        public static event Action<string, string, int> OnClickedJsonAttachmentEvent;
        /// <summary>
        /// New conversation message text.
        /// </summary>
        public static event Action<string> OnNewConversationStartedEvent;
        /// <summary>
        /// User message text.
        /// </summary>
        public static event Action<string> OnUserRepliedToConversationEvent;
        public static event Action OnConversationEndedEvent;

        /// <summary>
        /// Has the Helpshift plugin been initialised?
        /// </summary>
        public bool IsInitialised { get; private set; }
        /// <summary>
        /// Set by SessionBegan and cleared by SessionEnded.
        /// </summary>
        public bool IsSessionActive { get; private set; }

        /// <summary>
        /// A user can have multiple conversations or a single conversation. 
        /// When a user starts or resumes a conversation, the SDK will notify you via a callback and 
        /// report if the user has an active conversation with Helpshift.
        /// </summary>
        public bool IsConversationActive { get; private set; }

        private void Awake()
        {
            // If several instances wake, the last one wins.
            Instance = this;
            this.IsSessionActive = false;
            DontDestroyOnLoad(this.gameObject);
        }

        private void OnDestroy()
        {
            // Callers such as GDPR reach the SDK through Instance, so after destruction they see
            // null.
            Instance = null;
        }

        private void Start()
        {
            this.sdk = HelpshiftSdk.getInstance();

            var dic = new Dictionary<string, object>();
            dic.Add("enableContactUs", "after_marking_answer_unhelpful");
            dic.Add("presentFullScreenOniPad", "no");
            dic.Add("enableInAppNotification", "yes");
            dic.Add("enableFullPrivacy", "yes");
            dic.Add("enableDefaultFallbackLanguage", "yes");
            // Passed as a string array, not as a "yes"/"no" string.
            dic.Add("supportedFileFormats", this.supportedFileExtensions);
            // Gives the SDK this object's name for delivering the callback messages handled in the
            // EVENTS region.
            dic.Add("unityGameObject", this.name);
            dic.Add("enableLogging", Debug.isDebugBuild ? "yes" : "no");
            dic.Add("notificationIcon", "android_notification_icon");
            dic.Add("largeNotificationIcon", "android_notification_icon");

            var androidAppId = android.appId;
            this.sdk.install(this.apiKey, this.domainName, androidAppId, dic);

            // The answer comes back asynchronously to didCheckIfConversationActive, so
            // IsConversationActive is false until it arrives.
            this.sdk.checkIfConversationActive();

            this.IsInitialised = true;
        }

        /// <summary>
        /// Meta information that is passed on to helpshift with a key and string value. 
        /// If you are prefilling tags with meta , pass them as String[] in meta
        /// </summary>
        public void ShowFAQs(Dictionary<string, object> meta = null)
        {
            // Each show call builds a new option dictionary, and any meta goes nested under
            // "hs-custom-metadata".
            this.sdk.showFAQs(CreateDictionary(meta));
        }

        public void ShowFAQSection(string id, Dictionary<string, object> meta = null)
        {
            this.sdk.showFAQSection(id, CreateDictionary(meta));
        }

        public void ShowSingleFAQ(string id, Dictionary<string, object> meta = null)
        {
            this.sdk.showSingleFAQ(id, CreateDictionary(meta));
        }

        public void ShowConversation(Dictionary<string, object> meta = null)
        {
            this.sdk.showConversation(CreateDictionary(meta));
        }

        public void UpdateMetaData(Dictionary<string, object> meta)
        {
            // Unlike the show methods, meta is sent as given, without the option wrapper.
            this.sdk.updateMetaData(meta);
        }

        /// <summary>
        /// The error flag makes any call a compile error.
        /// </summary>
        [Obsolete("Synchronous retrieval of count no longer supported. Use asynchronous method RequestUnreadMessagesCount", true)]
        public int GetLocalUnreadNotificationCount()
        {
            return 0;
        }

        /// <summary>
        /// Asks the helpshift  for unread count, specify false if you wish to connect to server , 
        /// true if locally available user data is sufficient. 
        /// Note that false doesnt necessarily mean that SDK is going to connect to Helpshift unless 
        /// SDK requires fetching conversations or faqs.
        /// </summary>
        public void RequestUnreadMessagesCount(bool local)
        {
            // The SDK receives the inverse: local true sends false, local false sends true.
            var b = !local;
            this.sdk.requestUnreadMessagesCount(b);
        }

        public void CloseSession()
        {
            // Only logs a warning; no session is closed.
            Debug.LogWarning("[HS] CloseSession not yet available on Android");
        }

        #region EVENTS

        /// <summary>
        /// The payload string is ignored.
        /// </summary>
        private void helpshiftSessionBegan(string s)
        {
            SessionBegan();
        }

        private void helpshiftSessionEnded(string s)
        {
            SessionEnded();
            // Asks again after each session so IsConversationActive reflects the state left by
            // that session; GDPR's consent flow waits on the event raised just before.
            this.sdk.checkIfConversationActive();
        }

        private void updateMetaData(string s)
        {
        }

        private void newConversationStarted(string s)
        {
            OnNewConversationStarted(s);
        }

        private void userRepliedToConversation(string s)
        {
            OnUserRepliedToConversation(s);
        }

        private void conversationEnded()
        {
            OnConversationEnded();
        }

        private void displayAttachmentFile(string path)
        {
            DisplayAttachmentFile(path);
        }

        /// <summary>
        /// Parsing only happens when someone subscribes; a non-numeric reply such as "" is reported
        /// as 0.
        /// </summary>
        private void didReceiveUnreadMessagesCount(string s)
        {
            if (OnReceivedUnreadMessageCountEvent != null)
            {
                int i = 0;
                var b = int.TryParse(s, out i);
                if (b)
                {
                    OnReceivedUnreadMessageCountEvent(i);
                }
                else
                {
                    OnReceivedUnreadMessageCountEvent(0);
                }
            }
        }

        private void didReceiveInAppNotificationCount(string s)
        {
            if (OnReceivedInAppNotificationCountEvent != null)
            {
                int i = 0;
                // Same rule as the unread count: unparsable text reports 0.
                bool b = int.TryParse(s, out i);
                if (b)
                    OnReceivedInAppNotificationCountEvent(i);
                else
                    OnReceivedInAppNotificationCountEvent(0);
            }
        }

        private void didCheckIfConversationActive(string s)
        {
            // Exact, case-sensitive match: only "true" sets it, and "True" or anything else clears
            // it.
            IsConversationActive = s == "true";
        }

        #endregion
        #region Util Methods
        /// <summary>
        /// Fixed options for every show call; only the iPad full-screen flag comes from a field,
        /// and it is sent as "yes" or "no".
        /// </summary>
        private Dictionary<string, object> CreateDictionary(Dictionary<string, object> meta)
        {
            var dic = new Dictionary<string, object>();
            dic.Add("enableContactUs", "after_marking_answer_unhelpful");
            dic.Add("presentFullScreenOniPad", this.iPadFullScreen ? "yes" : "no");
            dic.Add("enableInAppNotification", "yes");
            dic.Add("enableFullPrivacy", "yes");
            dic.Add("enableDefaultFallbackLanguage", "yes");
            dic.Add("hideNameAndEmail", "yes");
            if (meta != null)
            {
                dic.Add("hs-custom-metadata", meta);
            }
            return dic;
        }

        /// <summary>
        /// With a null config the dictionary holds only the metadata, if any.
        /// </summary>
        private Dictionary<string, object> CreateDictionary(Dictionary<string, object> meta, CustomConfig customConfig)
        {
            var dic = new Dictionary<string, object>();
            if (customConfig != null)
            {
                // The four checks match the four ContactUs values, so one enableContactUs entry is
                // added for each defined value.
                if (customConfig.contactUs == CustomConfig.ContactUs.AfterMarkingAnswerUnhelpful)
                {
                    dic.Add("enableContactUs", "after_marking_answer_unhelpful");
                }
                if (customConfig.contactUs == CustomConfig.ContactUs.AfterViewingFAQs)
                {
                    dic.Add("enableContactUs", "after_viewing_faqs");
                }
                if (customConfig.contactUs == CustomConfig.ContactUs.Never)
                {
                    dic.Add("enableContactUs", "never");
                }
                if (customConfig.contactUs == CustomConfig.ContactUs.Always)
                {
                    dic.Add("enableContactUs", "always");
                }
                // Each flag is sent as "yes" or "no", never as a bool.
                dic.Add("gotoConversationAfterContactUs", customConfig.gotoConversationAfterContactUs ? "yes" : "no");
                dic.Add("presentFullScreenOniPad", customConfig.presentFullScreenOniPad ? "yes" : "no");
                dic.Add("requireEmail", customConfig.requireEmail ? "yes" : "no");
                dic.Add("hideNameAndEmail", customConfig.hideNameAndEmail ? "yes" : "no");
                dic.Add("enableFullPrivacy", customConfig.enableFullPrivacy ? "yes" : "no");
                dic.Add("showSearchOnNewConversation", customConfig.showSearchOnNewConversation ? "yes" : "no");
                dic.Add("showConversationResolutionQuestion", customConfig.showConversationResolutionQuestion ? "yes" : "no");
                dic.Add("showThanksAlert", customConfig.showThanksAlert ? "yes" : "no");
                dic.Add("showConversationInfoScreen", customConfig.showConversationInfoScreen ? "yes" : "no");
                dic.Add("enableTypingIndicator", customConfig.enableTypingIndicator ? "yes" : "no");
                // Prefill text is sent only when it is non-empty.
                if (!string.IsNullOrEmpty(customConfig.conversationPrefillText))
                {
                    dic.Add("conversationPrefillText", customConfig.conversationPrefillText);
                }
            }
            if (meta != null)
            {
                dic.Add("hs-custom-metadata", meta);
            }
            return dic;
        }
        #endregion

        #region MY EVENTS
        private void SessionBegan()
        {
            // The flag is set before subscribers run, so handlers already see the session as
            // active.
            IsSessionActive = true;
            if (OnSessionBeganEvent != null)
            {
                OnSessionBeganEvent();
            }
        }

        private void SessionEnded()
        {
            // Cleared before the event fires, so GDPR's handler and others see the session as
            // closed.
            IsSessionActive = false;
            if (OnSessionEndedEvent != null)
            {
                OnSessionEndedEvent();
            }
        }

        private void OnNewConversationStarted(string s)
        {
            if (OnNewConversationStartedEvent != null)
            {
                OnNewConversationStartedEvent(s);
            }
        }

        private void OnUserRepliedToConversation(string s)
        {
            if (OnUserRepliedToConversationEvent != null)
            {
                OnUserRepliedToConversationEvent(s);
            }
        }

        private void OnConversationEnded()
        {
            if (OnConversationEndedEvent != null)
            {
                OnConversationEndedEvent();
            }
        }

        private void DisplayAttachmentFile(string path)
        {
            // Fires for every attachment path, before the extension check.
            if (OnClickedAttachmentEvent != null)
                OnClickedAttachmentEvent(path);
            // ToLower makes the match case-insensitive: "Save.JSON" qualifies.
            if (path.ToLower().EndsWith(".json") || path.ToLower().EndsWith(".data"))
            {
                if (OnClickedJsonAttachmentEvent != null)
                {
                    // The file is read only when the JSON event has a subscriber, and nothing is
                    // raised if loading gives null.
                    var text = Toolbox.FileHelper.LoadText(path);
                    if (text != null)
                    {
                        try
                        {
                            var filename = Path.GetFileNameWithoutExtension(path);
                            // Click counter keyed by the file name without extension, so
                            // "save.json" and "save.data" share the key "save"; GetInt defaults to
                            // 0, so the first click reports 1.
                            var index = PlayerPrefs.GetInt(filename);
                            index++;
                            PlayerPrefs.SetInt(filename, index);
                            // The count is saved before the event fires, so it persists even if a
                            // subscriber throws.
                            PlayerPrefs.Save();
                            OnClickedJsonAttachmentEvent(text, filename, index);
                        }
                        catch (Exception e)
                        {
                            // Catches PlayerPrefs failures and exceptions thrown by subscribers
                            // alike, logging them instead of passing them on.
                            ExceptionExtensions.Log(e);
                        }
                    }
                }
            }
        }

        #endregion
        #region DEBUG LOGGING

        /// <summary>
        /// Exists only in editor and development builds; null meta is skipped.
        /// </summary>
        [Conditional("UNITY_EDITOR"), Conditional("DEVELOPMENT_BUILD")]
        private void DumpMeta(Dictionary<string, object> meta)
        {
            if (meta == null)
            {
                return;
            }
            Prime31.Utils.logObject(meta);
        }

        #endregion
        #region Custom classes

        /// <summary>
        /// Options for the two-argument CreateDictionary; contactUs defaults to Always, the enum's
        /// first value.
        /// </summary>
        public class CustomConfig
        {
            public enum ContactUs
            {
                Always,
                Never,
                AfterViewingFAQs,
                AfterMarkingAnswerUnhelpful
            }
            public ContactUs contactUs;
            public bool gotoConversationAfterContactUs;
            public bool presentFullScreenOniPad;
            public bool requireEmail;
            public bool hideNameAndEmail;
            public bool enableFullPrivacy = true;
            public string conversationPrefillText;
            public bool showSearchOnNewConversation;
            public bool showConversationResolutionQuestion = true;
            public bool showThanksAlert = true;
            public bool showConversationInfoScreen;
            public bool enableTypingIndicator;
        }

        /// <summary>
        /// Serialized so the inspector can edit it; install reads appId from the android instance.
        /// </summary>
        [System.Serializable]
        private class Settings
        {
            public string appId;
        }

        #endregion
    }
}
