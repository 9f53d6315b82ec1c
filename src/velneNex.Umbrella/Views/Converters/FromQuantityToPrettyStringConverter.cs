/*
 * The base class checks the parameter, handles null and parses the number; this class only
 * supplies the step that formats the value through an IPrettyQuantityFormatter.
 */
using System.Globalization;
using Windows.UI.Xaml.Data;
using velneNex.Umbrella.Views.Converters.PrettySize;

namespace velneNex.Umbrella.Views.Converters
{
	public class FromQuantityToPrettyStringConverter : FromNumberToPrettyStringConverter
	{
		/// <summary>
		/// Assigned in the constructor; setting Formatter replaces it for one instance only.
		/// </summary>
		private static IPrettyQuantityFormatter DefaultFormatter = new PrettyQuantityFormatter();

		public IPrettyQuantityFormatter Formatter { get; set; }

		public FromQuantityToPrettyStringConverter()
		{
			Formatter = DefaultFormatter;
		}

		protected override string FormatValue(CultureInfo culture, double value)
		{
			return Formatter.Format(culture, value);
		}
	}
}
