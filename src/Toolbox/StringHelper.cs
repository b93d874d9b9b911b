/*
 * String building helpers.
 */
namespace Toolbox
{
	public static class StringHelper
	{
		public static string Concat(params string[] parts)
		{
			// Joins the parts in order with no separator.
			return string.Concat(parts);
		}
	}
}
