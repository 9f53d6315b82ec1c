/*
 * Contract formatting a double for a culture, with a settable default format.
 */
namespace velneNex.Umbrella.Views.Converters.PrettySize
{
    public interface IPrettyNumberFormatter
    {
		string Format(System.Globalization.CultureInfo culture, double value);
		string DefaultFormat { get; set; }
	}
}
