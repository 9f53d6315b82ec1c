using System;
using System.Globalization;

namespace velneNex.Umbrella.Views.Converters.PrettySize
{
	/// <summary>
	/// Formats sizes in bytes with the largest binary unit (1 KB = 1024 bytes) that keeps the
	/// number at least 1: B, KB, MB, GB, TB.
	/// </summary>
	public class PrettySizeFormatter : IPrettySizeFormatter
	{
		private static readonly string[] _units = { "B", "KB", "MB", "GB", "TB" };

		public string FormatSize(double size, CultureInfo culture, string separator, string numberFormat)
		{
			culture = culture ?? CultureInfo.CurrentCulture;

			var unit = 0;
			var value = size;
			while (Math.Abs(value) >= 1024 && unit < _units.Length - 1)
			{
				value /= 1024;
				unit++;
			}

			var format = "{" + (string.IsNullOrEmpty(numberFormat) ? "0:N2" : numberFormat) + "}";
			return string.Format(culture, format, value) + (separator ?? string.Empty) + _units[unit];
		}
	}
}
