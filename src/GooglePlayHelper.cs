/*
 * Holds static sign-in flags and an error string shared by all callers; ShowGooglePlayPopup only
 * clears AndroidUtils.fromBoot.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UI = UnityEngine.UI;

public static class GooglePlayHelper
{
    public static bool fromPopupSignIn = false;
    public static bool signInError = false;
    public static string signInErrorStr = "";

	public static void ShowGooglePlayPopup ()
	{
        AndroidUtils.fromBoot = false;
    }
}
