/*
 * Text alignment choices, horizontal and vertical anchors, and layout orientation options.
 */
namespace Nui
{
	public enum Alignment
	{
		FlushLeft,
		Centered,
		FlushRight,
		Justified
	}

	public enum HorizontalAnchor
	{
		Centre,
		Left,
		Right
	}

	public enum Orientation
	{
		Horizontal,
		Vertical
	}

	public enum VerticalAnchor
	{
		Centre,
		Bottom,
		Top
	}
}
