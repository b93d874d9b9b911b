/*
 * Static build-wide flags and identifiers read by other classes; getLowSpecKindle always returns
 * false.
 */
using UnityEngine;

public static class AndroidUtils
{
	public static bool getLowSpecKindle ()
	{
		return false;
	}

	public static bool isAmazonBuild = false;
	public static string bundleid = "com.valterix.wbpc";

	public static string licenseKey = "YOUR_GOOGLE_PLAY_LICENSE_KEY";

	public static bool fromBoot = true;
	public static bool fromLBorAchievements = false;

	public static bool fbInitForLowSpecKindle = false;
}
