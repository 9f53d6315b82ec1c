/*
 * Ignores its input and returns null in both directions, logging a warning on every call so the
 * misconfigured binding can be found.
 */
using System;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters
{
	internal class NullConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, string language)
		{
			this.Log().Warn("Convert a value using the NullConverter (Usually you get this when you specify a converter on a binding, and it does not implemenets IValueConverter).");

			return null;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string language)
		{
			this.Log().Warn("Convert BACK a value using the NullConverter (Usually you get this when you specify a converter on a binding, and it does not implemenets IValueConverter).");

			return null;
		}
	}
}
