/*
 * Changes a string to upper or lower case according to CasingType, upper by default. Null, empty
 * or whitespace-only values come back unchanged, and any other non-string throws.
 */
using System;

using Windows.UI.Text;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT Converter which converts a string value to an upper or lower case
    /// provided the toConvert is a string.
    /// </summary>
    public class FromStringToCasedStringConverter : IValueConverter
    {
        public FromStringToCasedStringConverter()
        {
            this.CasingType = CasingType.UpperCase;
        }

        public CasingType CasingType { get; set; }

        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            if (parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            var str = value as string;
            if (str == null && value != null)
            {
                throw new ArgumentException("Value needs to be a string");
            }

            if (string.IsNullOrWhiteSpace(str))
            {
                // Returns the original value, so null stays null rather than becoming an empty
                // string.
                return value;
            }

            // Any CasingType other than LowerCase gives upper case. ToLower and ToUpper without
            // arguments use the current culture's casing rules.
            return this.CasingType == CasingType.LowerCase ? str.ToLower() : str.ToUpper();
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            throw new NotSupportedException();
        }
    }
}
