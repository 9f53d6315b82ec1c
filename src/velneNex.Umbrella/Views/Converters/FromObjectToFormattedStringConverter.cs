using System;
using System.Globalization;

using Windows.UI.Xaml.Data;

using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT converter that takes an object value and formats it through 
    /// the provided string.Format format. If the value is itself a string, it
    /// should already be set to it's end result so no alteration is made.
    /// </summary>
    public class FromObjectToFormattedStringConverter : IValueConverter
    {
        public string StringFormat { get; set; }

        #region IValueConverter Members
        /// <summary>
        /// The format comes from StringFormat or ConverterParameter, never both. With neither, the
        /// value's ToString() is returned and null stays null.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            var mask = this.StringFormat;
            if (mask.IsNullOrWhiteSpace())
            {
                if (parameter == null)
                    return value == null ? null : value.ToString();
                mask = parameter.ToString();
                if (mask == null)
                    throw new ArgumentException("No valid string format has been provided to the converter. Please either set the StringFormat property or set the ConverterParameter to a valid string.");
            }
            else
            {
                if (parameter != null)
                    throw new ArgumentException("Both the StringFormat property and ConverterParameter value were set, while only one can be used at a time.");
            }

            // The value fills index 0 of the mask. Example: "{0:N2} kg" with 3.5 gives "3.50 kg"
            // in an English culture. A binding language, when given, replaces the current UI
            // culture.
            return string.Format((string.IsNullOrWhiteSpace(culture) ? CultureInfo.CurrentUICulture : new CultureInfo(culture)), mask, value);
        }


        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
