/// <summary>
/// Android ad back end; all its behavior comes from CommonAMA's Amazon Mobile Ads calls.
/// </summary>
public class AndroidAMA : CommonAMA
{
	/*
	 * http://docs.developer.amazon.com/mobile-ads/docs/amazon-mobile-ads-sdk-for-android
	 */
	
	
}
