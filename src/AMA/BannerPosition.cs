/*
 * Banner placement on screen, either top or bottom.
 */
namespace AMA
{
	public enum BannerPosition
	{
		Top,
		Bottom
	}
}
