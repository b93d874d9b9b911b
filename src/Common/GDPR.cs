using Prime31;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityWebRequestExtensions = Toolbox.UnityWebRequestExtensions;

namespace Common
{
    /// <summary>
    /// Responsible for displaying GDPR "legal mandated" notice to users on app startup.  Also pulls down a Json file 
    /// from a bucket that contains legal string resources.  
    /// </summary>
    public class GDPR : MonoBehaviour
    {
        [SerializeField] private TextAsset jsonAsset;

        public static GDPR Instance { get; private set; }

        private Localisation localisation;
        private string title;
        private string message;
        private string privacyPolicyButton;
        private string continueButton;

        private int state;
        private const int WaitingForButtonPress = 1;
        private const int PrivacyPolicyButtonPressed = 2;
        private const int ContinueButtonPressed = 3;
        private const int WaitingForHelpshiftToClose = 4;
        private const int HelpshiftClosed = 5;

        private const string JsonPrefsKey = "gdpr.json.1";

        public static event System.Action<bool> OnDidShowConsentPopupEvent;
        public bool IsShowingConsentPopup { get; private set; }

        private void Awake()
        {
            Instance = this;
        }

        private IEnumerator Start()
        {
            // Start listening for alert button clicks
            EtceteraAndroidManager.alertButtonClickedEvent += OnAlertButtonClicked;
            HS.OnSessionEndedEvent += OnHelpshiftSessionEnded;

            yield return null;
        }

        private void OnDestroy()
        {
            EtceteraAndroidManager.alertButtonClickedEvent -= OnAlertButtonClicked;
            HS.OnSessionEndedEvent -= OnHelpshiftSessionEnded;
        }

        public bool ShowConsentPopup(SystemLanguage language, string privacyPolicyHelpshiftId, Action<bool> action = null)
        {
            // Use the JSON cached in PlayerPrefs if present, else the bundled asset.
            JsonObject json = null;
            if (PlayerPrefs.HasKey(JsonPrefsKey))
            {
                json = Toolbox.JsonHelper.DeserializeJson<JsonObject>(PlayerPrefs.GetString(JsonPrefsKey));
            }
            else
            {
                json = Toolbox.JsonHelper.DeserializeJson<JsonObject>(this.jsonAsset.text);
            }

            // Sanity checks, if we cannot find the JSON, then do not show the consent popup.
            if (json == null)
            {
                return false;
            }


            var systemLanguage = language.ToString().ToLower();
            if (json.localisations.ContainsKey(systemLanguage))
            {
                this.localisation = json.localisations[systemLanguage];
            }
            // else assume / assign English by default (assuming we have at least English)
            else if (json.localisations.ContainsKey("english"))
            {
                this.localisation = json.localisations["english"];
            }
            // else no appropriate localisation found, so don't show the consent popup.
            else
            {
                return false;
            }

            this.title = this.localisation.GetString(0);
            this.message = this.localisation.GetString(1);
            this.privacyPolicyButton = this.localisation.GetString(2);
            this.continueButton = this.localisation.GetString(3);

            this.IsShowingConsentPopup = true;
            StartCoroutine(ShowConsentPopupCR(language, privacyPolicyHelpshiftId, action));
            return true;
        }

        /// <summary>
        /// The legal strings (title, message, privacy policy button, continue button) the consent popup shows for
        /// the language, from the cached or the bundled JSON; null when there are none. The game's own popup
        /// (Popup.popupid.SHOW_GDPR) shows them.
        /// </summary>
        public string[] GetConsentStrings(SystemLanguage language)
        {
            string text = PlayerPrefs.HasKey(JsonPrefsKey) ? PlayerPrefs.GetString(JsonPrefsKey) : (this.jsonAsset != null ? this.jsonAsset.text : null);
            JsonObject json = (text != null) ? Toolbox.JsonHelper.DeserializeJson<JsonObject>(text) : null;
            if (json == null || json.localisations == null)
            {
                return null;
            }
            Localisation found;
            if (!json.localisations.TryGetValue(language.ToString().ToLower(), out found) && !json.localisations.TryGetValue("english", out found))
            {
                return null;
            }
            return (found.strings != null && found.strings.Length >= 4) ? found.strings : null;
        }

        private IEnumerator ShowConsentPopupCR(SystemLanguage language, string privacyPolicyHelpshiftId, Action<bool> action)
        {
            var consent = false; // assume consent not given
            this.state = 0;

            while (true)
            {
                ShowAlert();

                // Wait for button press...
                this.state = WaitingForButtonPress;
                while (this.state == WaitingForButtonPress)
                {
                    yield return null;
                }

                // Break out of the loop if Continue button is pressed.
                if (this.state == ContinueButtonPressed)
                {
                    consent = true;
                    break;
                }
                else if (this.state == PrivacyPolicyButtonPressed)
                {
                    // Show Privacy Policy Helpshift FAQ scene...
                    HS.Instance.ShowSingleFAQ(privacyPolicyHelpshiftId);

                    // Wait for Helpshift to close...
                    this.state = WaitingForHelpshiftToClose;
                    while (this.state == WaitingForHelpshiftToClose)
                    {
                        yield return null;
                    }

                    this.state = HelpshiftClosed;
                    // Loop again...
                    continue;
                }
            }

            this.IsShowingConsentPopup = false;

            if (action != null)
                action(consent);

            if (OnDidShowConsentPopupEvent != null)
                OnDidShowConsentPopupEvent(consent);
        }

        private void ShowAlert()
        {
            EtceteraAndroid.showAlert(this.title, this.message, this.continueButton, this.privacyPolicyButton);
        }

        private void OnAlertButtonClicked(string s)
        {
            if (!this.IsShowingConsentPopup)
                return;

            if (s == this.privacyPolicyButton)
            {
                this.state = PrivacyPolicyButtonPressed;
            }

            if (s == this.continueButton)
            {
                this.state = ContinueButtonPressed;
            }
        }

        private void OnHelpshiftSessionEnded()
        {
            if (!this.IsShowingConsentPopup)
                return;

            this.state = HelpshiftClosed;
        }

        /* GDPR json download logic => */

        private static bool download = true;

        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.AfterSceneLoad)]
        private static void RuntimeInitializeOnLoad()
        {
            if (PlayerPrefs.HasKey(JsonPrefsKey))
            {
                download = false;
            }

            if (download)
            {
                var go = new GameObject();
                var downloader = go.AddComponent<Downloader>();
                downloader.StartCoroutine(DownloadCR(go));
                download = false;
            }
        }

        private static IEnumerator DownloadCR(GameObject go)
        {
            // Get url
            var jsonUrl = Toolbox.StringHelper.Concat("https://cdn.example/", "gdpr.json", "?ticks=", DateTime.Now.Ticks.ToString());

            // Download json
            var www = UnityEngine.Networking.UnityWebRequest.Get(jsonUrl);
            yield return www.SendWebRequest();

            // Validate any exceptions...
            if (!UnityWebRequestExtensions.IsAnyError(www))
            {
                var text = UnityWebRequestExtensions.GetText(www);
                // Cache in PlayerPrefs for use next time...
                PlayerPrefs.SetString(JsonPrefsKey, text);
            }

            www.Dispose();
            Destroy(go);
        }

        public class Downloader : MonoBehaviour { }

        private class Localisation
        {
            public string[] strings;

            public string GetString(int index)
            {
                if (strings == null)
                {
                    return null;
                }

                if (index < strings.Length)
                {
                    return this.strings[index];
                }
                else
                {
                    return null;
                }
            }
        }

        private class JsonObject
        {
            public Dictionary<string, Localisation> localisations;
        }
    }
}
