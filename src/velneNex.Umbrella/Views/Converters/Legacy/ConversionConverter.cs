/*
 * Converts a bound value to the target type through the Conversion extension method on the value
 * itself. Null passes through, and the binding's culture name is applied when it is not blank.
 * ConvertBack uses the same logic.
 */
using System;
using System.Globalization;
using velneNex.Umbrella.Conversion;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    [Legacy("NV0054")]
    public class ConversionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            if (value == null)
                return null;

            // A blank culture passes a null CultureInfo. Any other name is handed to the
            // CultureInfo constructor, which throws for names it does not recognize.
            return string.IsNullOrWhiteSpace(culture) ? value.Conversion().To(targetType, (CultureInfo)null) : value.Conversion().To(targetType, new CultureInfo(culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            return Convert(value, targetType, parameter, culture);
        }
    }
}
