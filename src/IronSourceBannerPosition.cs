/// <summary>
/// Where a banner sits, with top and bottom numbered 1 and 2.
/// </summary>
public enum IronSourceBannerPosition
{
	TOP = 1,
	BOTTOM = 2
}
