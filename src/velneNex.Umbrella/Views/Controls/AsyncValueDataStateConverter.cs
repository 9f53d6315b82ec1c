/*
 * Converts an AsyncValueDataState binding value to the result of its IsWaiting() call; null or any
 * other value type yields false.
 */
using System;
using System.Text;
using velneNex.Umbrella.Presentation.Light.Extensions;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Controls
{
    public class AsyncValueDataStateConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, string language)
        {
            if (value is AsyncValueDataState)
            {
                return ((AsyncValueDataState) value).IsWaiting();
            }
            return false;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Only one-way bindings can use this converter.
            throw new NotSupportedException();
        }
    }
}
