/*
 * Ad kinds, with the deprecated variant pointing to Incentivised, and a gender value.
 */
namespace Vungle
{
	public enum AdType
	{
		Normal,
		Incentivised,
		[System.Obsolete("IncentivisedWithCloseButton is deprecated. Use Incentivised instead.")]
		IncentivisedWithCloseButton
	}

	public enum Gender
	{
		Unknown,
		Male,
		Female
	}
}
