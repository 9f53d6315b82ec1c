/*
 * Maps a missing value to NullValue and anything else to NotNullValue. Conversion back is not
 * supported.
 */
using System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    [Legacy("NV0054")]
    public class NullToCustomValueConverter : IValueConverter
    {
        public object NullValue { get; set; }

        public object NotNullValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            // DependencyProperty.UnsetValue counts as missing, just like null, so an unset binding
            // source yields NullValue.
            if (value == null || value == DependencyProperty.UnsetValue)
                return NullValue;

            return NotNullValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            throw new NotSupportedException();
        }
    }
}
