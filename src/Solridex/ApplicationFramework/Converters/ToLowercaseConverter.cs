/*
 * Lowercases bound strings with the current culture; non-strings and null, empty or
 * whitespace-only strings pass through unchanged, and converting back throws.
 */
using System;
using Windows.UI.Xaml.Data;

namespace ApplicationFramework.Converters
{
	public class ToLowercaseConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			var stringPassed = value as string;
			if (string.IsNullOrWhiteSpace(stringPassed))
			{
				return value;
			}
			return stringPassed.ToLower();
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();	
		}
	}
}
