/*
 * Maps true to one Visibility and false or null to the other, and maps a Visibility back to a
 * bool. By default true is Visible, and setting VisibilityIfTrue to Collapsed swaps both
 * directions.
 */
using System;

using Windows.UI.Xaml;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT converter which converts a nullable boolean value
    /// to the corresponding WinRT Visibility value. 
    /// Any null value passed to the converter
    /// results in the same value when converting back.
    /// </summary>
	public class FromNullableBoolToVisibilityConverter : ConverterBase
	{
        public FromNullableBoolToVisibilityConverter()
        {
            VisibilityIfTrue = VisibilityIfTrue.Visible;
        }

        public VisibilityIfTrue VisibilityIfTrue { get; set; }

		protected override object Convert(object value, Type targetType, object parameter)
		{
            if (parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            var hasClass = (VisibilityIfTrue == VisibilityIfTrue.Collapsed);

            var visibleValue = hasClass ? Visibility.Collapsed : Visibility.Visible;
            var reversedValue = hasClass ? Visibility.Visible : Visibility.Collapsed;

            if (value != null && !(value is bool))
                throw new ArgumentException("Value should either be null or of type bool");

            // Null counts as false, so with the default setting both null and false give
            // Collapsed.
            return (value != null && System.Convert.ToBoolean(value, System.Globalization.CultureInfo.InvariantCulture)) ? visibleValue : reversedValue;
		}

        protected override object ConvertBack(object value, Type targetType, object parameter)
        {
            // Null returns null before the parameter check, so a null value converts back even
            // when a parameter is set.
            if (value == null)
                return null;

            if (parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            var visibleValue = VisibilityIfTrue  != VisibilityIfTrue.Collapsed ? Visibility.Visible : Visibility.Collapsed;

            var converted = (Visibility)value;

            // Returns true only when the value matches what Convert gives for true. For example,
            // with VisibilityIfTrue set to Collapsed, Collapsed gives true and Visible gives
            // false.
            return visibleValue.Equals(converted);
        }
	}
}
