using System;
using System.Globalization;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Culture-independent text of numbers and other formattable values.
	/// </summary>
	public static class NumberExtensions
	{
		/// <summary>
		/// Returns the text of the value in the invariant culture.
		/// </summary>
		public static string ToStringInvariant<T>(this T value)
			where T : IFormattable
		{
			return value.ToString(null, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Returns the text of the value in the invariant culture, or null when there is no value.
		/// </summary>
		public static string ToStringInvariant<T>(this T? value)
			where T : struct, IFormattable
		{
			return value.HasValue ? value.Value.ToString(null, CultureInfo.InvariantCulture) : null;
		}
	}
}
