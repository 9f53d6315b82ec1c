using System;
using System.Globalization;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters
{
	public abstract class FromNumberToPrettyStringConverter : IValueConverter
	{
		protected abstract string FormatValue(CultureInfo culture, double value);

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			if (parameter != null)
			{
				throw new ArgumentException("This converter does not use any parameters");
			}

			if (value == null)
				return String.Empty;

			double numberToFormat;

			var cultureInfo = culture != null ? new CultureInfo(culture) : CultureInfo.CurrentCulture;
			// A boxed double is used as is. Other values, such as an int 5, go through ToString
			// and are parsed. NumberStyles.Float accepts a sign and a decimal point, so "-3" or "1.5" parse.
			if (value is double)
			{
				numberToFormat = (double)value;
			}
			else if (!double.TryParse(value.ToString(), NumberStyles.Float, cultureInfo, out numberToFormat))
			{
				throw new ArgumentException("Value must either be null or of type double");
			}

			return FormatValue(cultureInfo, numberToFormat);
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}
}
