/*
 * Formats integers with invariant comma grouping; for example, 1234567 becomes "1,234,567". Zero
 * is special-cased because the "#,#" pattern prints nothing for it.
 */
using System.Globalization;
using UnityEngine;

namespace Toolbox
{
	public static class NumberHelper
	{
		public static string Format(int number)
		{
			return number == 0 ? "0" : number.ToString("#,#", CultureInfo.InvariantCulture);
		}
	}
}
