// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	public interface IValueConverter
	{
		object Convert(object value, Type targetType, object parameter, string language);

		object ConvertBack(object value, Type targetType, object parameter, string language);
	}
}
