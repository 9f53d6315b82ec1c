using System;
using System.Globalization;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Extensions on strings.
	/// </summary>
	public static class StringExtensions
	{
		/// <summary>
		/// Formats the string with the invariant culture.
		/// </summary>
		public static string InvariantCultureFormat(this string format, params object[] args)
		{
			return string.Format(CultureInfo.InvariantCulture, format, args);
		}

		/// <summary>
		/// Formats the string with the invariant culture.
		/// </summary>
		public static string FormatInvariant(this string format, params object[] args)
		{
			return string.Format(CultureInfo.InvariantCulture, format, args);
		}

		/// <summary>
		/// Formats the string with the current culture.
		/// </summary>
		public static string CurrentCultureFormat(this string format, params object[] args)
		{
			return string.Format(CultureInfo.CurrentCulture, format, args);
		}

		/// <summary>
		/// Tells whether the string is neither null nor empty.
		/// </summary>
		public static bool HasValue(this string value)
		{
			return !string.IsNullOrEmpty(value);
		}

		/// <summary>
		/// Tells whether the string has something other than white space.
		/// </summary>
		public static bool HasValueTrimmed(this string value)
		{
			return !string.IsNullOrWhiteSpace(value);
		}

		/// <summary>
		/// Tells whether the string is null or empty.
		/// </summary>
		public static bool IsNullOrEmpty(this string value)
		{
			return string.IsNullOrEmpty(value);
		}

		/// <summary>
		/// Tells whether the string is null, empty or only white space.
		/// </summary>
		public static bool IsNullOrWhiteSpace(this string value)
		{
			return string.IsNullOrWhiteSpace(value);
		}

		/// <summary>
		/// Returns the string without the prefix, when it starts with it (compared as given).
		/// </summary>
		public static string TrimStart(this string value, string prefix, StringComparison comparison)
		{
			return value != null && !string.IsNullOrEmpty(prefix) && value.StartsWith(prefix, comparison)
				? value.Substring(prefix.Length)
				: value;
		}

		/// <summary>
		/// Returns the string without the suffix, when it ends with it (compared as given).
		/// </summary>
		public static string TrimEnd(this string value, string suffix, StringComparison comparison)
		{
			return value != null && !string.IsNullOrEmpty(suffix) && value.EndsWith(suffix, comparison)
				? value.Substring(0, value.Length - suffix.Length)
				: value;
		}

		/// <summary>
		/// Compares two strings by ordinal, a null string coming first.
		/// </summary>
		public static int SafeCompareTo(this string value, string other)
		{
			return string.CompareOrdinal(value, other);
		}
	}
}
