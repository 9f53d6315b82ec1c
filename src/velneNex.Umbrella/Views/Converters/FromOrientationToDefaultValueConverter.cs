using System;

using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT Converter which converts an Orientation value to either a 
    /// provided horizontal or vertical value.
    /// </summary>
    public class FromOrientationToDefaultValueConverter : ConverterBase
    {
        public object HorizontalValue { get; set; }

        public object VerticalValue { get; set; }

        /// <summary>
        /// Non-Orientation input, including null, yields null. An unset HorizontalValue or
        /// VerticalValue also yields null.
        /// </summary>
        protected override object Convert(object value, Type targetType, object parameter)
        {
            if (value is Orientation)
            {
                return ((Orientation)value == Orientation.Horizontal)
                    ? this.HorizontalValue : this.VerticalValue;
            }
            return null;
        }
    }
}
