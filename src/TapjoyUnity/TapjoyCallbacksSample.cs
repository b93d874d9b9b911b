/*
 * A Tapjoy runtime callbacks subclass whose only override supplies the Fyber user id, returned
 * here as an empty string.
 */
using UnityEngine;

namespace TapjoyUnity
{
    /// <summary>
    /// Example (and default) implementation of Tapjoy callbacks for Unity.  You may write one of your own or modify this.
    /// All callbacks will be invoked when receiving a valid response from Tapjoy's Unity library (Android or iOS).
    /// </summary>
    public class TapjoyCallbacksSample : TapjoyRuntimeCallbacks
    {
        public override string GetFyberUserId()
        {
            // return "FYBER_USER_ID" here to assign an Id to a user of your app.
            return "";
        }
    }
}
