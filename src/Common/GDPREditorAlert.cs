/*
 * Holds inspector references to an alert's buttons and text fields, with no behaviour of its own.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Common
{
    public class GDPREditorAlert : MonoBehaviour
    {
        public Button privacyPolicyButton;
        public Button continueButton;

        public Text titleText;
        public Text messageText;
        public Text privacyPolicyButtonText;
        public Text continueButtonText;
    }
}
