/*
 * Ad formats, and whether ads are off, in test mode or live.
 */
namespace Flurry
{
	public enum AdType
	{
		Fullscreen,
		BannerTop,
		BannerBottom
	}

	public enum Ads
	{
		None,
		Test,
		Live
	}
}
