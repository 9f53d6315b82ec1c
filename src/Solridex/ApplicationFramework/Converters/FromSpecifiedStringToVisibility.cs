/*
 * Shows an element when the bound value's text equals SpecifiedString, compared ordinally and
 * case-sensitively, and collapses it otherwise.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace ApplicationFramework.Converters
{
	public class FromSpecifiedStringToVisibility : IValueConverter
	{
		public string SpecifiedString { get; set; }

		public object Convert(object value, Type targetType, object parameter, string culture)
		{
			// A null value throws here, so the binding must supply a non-null value.
			return value.ToString() == SpecifiedString ? Visibility.Visible : Visibility.Collapsed;
		}

		public object ConvertBack(object value, Type targetType, object parameter, string culture)
		{
			throw new NotSupportedException();
		}
	}
}
