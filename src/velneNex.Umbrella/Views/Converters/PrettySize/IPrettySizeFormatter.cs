using System.Globalization;

namespace velneNex.Umbrella.Views.Converters.PrettySize
{
    /// <summary>
    /// Formats sizes in bytes with their unit, like 1.25 MB.
    /// </summary>
    public interface IPrettySizeFormatter
    {
		/// <param name="size">The size, in bytes.</param>
		/// <param name="culture">The culture of the number.</param>
		/// <param name="separator">Put between the number and the unit.</param>
		/// <param name="numberFormat">The format item of the number, as in "0:N2".</param>
		string FormatSize(double size, CultureInfo culture, string separator, string numberFormat);
	}
}
