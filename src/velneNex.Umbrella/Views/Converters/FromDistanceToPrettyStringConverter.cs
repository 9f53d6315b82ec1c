/*
 * Turns a distance value, read as meters, into a display string through a formatter that can be
 * swapped. An optional DistanceUnit is passed on to that formatter.
 */
using System;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Converters.PrettyDistance;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters
{
	public class FromDistanceToPrettyStringConverter : IValueConverter
	{
		/// <summary>
		/// A shared, settable default that each instance copies at construction, so replacing it
		/// only affects converters created afterward.
		/// </summary>
		public static IPrettyDistanceFormatter DefaultFormatter = new PrettyDistanceFormatter();

		public DistanceUnit? DistanceUnit { get; set; }

		public IPrettyDistanceFormatter Formatter { get; set; }

		public FromDistanceToPrettyStringConverter()
		{
			Formatter = DefaultFormatter;
		}

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			if (parameter != null)
			{
				throw new ArgumentException("This converter does not use any parameters");
			}

			// An empty or blank culture falls back to the current culture; any other string must
			// be a valid culture name.
			var cultureInfo = string.IsNullOrWhiteSpace(culture)
				? System.Globalization.CultureInfo.CurrentCulture
				: new System.Globalization.CultureInfo(culture);

			// Provided value should be in METERS!
			var metersAsDouble = value.Conversion().To<double>(cultureInfo);
			// A NaN result gives null instead of a formatted string.
			if (double.IsNaN(metersAsDouble))
			{
				return null;
			}

			// A null DistanceUnit is passed through as is.
			return Formatter.Format(metersAsDouble, cultureInfo, DistanceUnit);
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}
}
