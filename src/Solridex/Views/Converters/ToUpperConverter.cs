using System;
using Windows.UI.Xaml.Data;

namespace Solridex.Views.Converters
{
    /// <summary>
    /// Converts strings in uppercase
    /// </summary>
    public class ToUpperConverter : IValueConverter
    {
        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="language">Language preference</param>
        /// <returns>
        /// Formated string and other object to pass
        /// </returns>
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            // Values that are not strings, including null, become null rather than being converted
            // to text.
            var message = value as string;

            if (message != null)
            {
                // The invariant culture keeps the casing the same whatever the device language is.
                return message.ToUpperInvariant();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Converts back the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <param name="language">Language preference</param>
        /// <returns>Not supported</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotSupportedException();
        }
    }
}
