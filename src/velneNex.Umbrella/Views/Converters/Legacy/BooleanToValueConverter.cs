/*
 * Maps a boolean to TrueValue or FalseValue, and the converter parameter can invert the test.
 * Subclasses fix T so the two values can be set from XAML.
 */
using System;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    [Legacy("NV0054")]
    public class BooleanToValueConverter<T> : IValueConverter
    {
        public virtual T TrueValue { get; set; }
        public virtual T FalseValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            // The parameter matches "I" or "INVERSE" in any case. For example, a value of true
            // with the parameter "Inverse" yields FalseValue.
            var inverse = parameter != null && ((parameter.ToString().ToUpperInvariant() == "I") || (parameter.ToString().ToUpperInvariant() == "INVERSE"));
            // A null value counts as false. A non-bool value fails the cast.
            var nValue = (bool)(value ?? false);
            nValue = inverse ? !nValue : nValue;
            return nValue ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            throw new NotSupportedException();
        }
    }
}
