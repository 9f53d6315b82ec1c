using System;
using Windows.UI.Xaml.Data;

namespace Solridex.Views.Converters
{
    /// <summary>
    /// Converter designed to enable infline debug statement to observe a given value
    /// </summary>
    public class DebugConverter : IValueConverter
    {
        /// <summary>
        /// Converts the value
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="targetType">Type that is being bound</param>
        /// <param name="parameter">Param used</param>
        /// <param name="language">Language</param>
        /// <returns>The value it's given</returns>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Passes the value through unchanged, so a breakpoint can be set here to observe the
            // bound value.
            return value;
        }

        /// <summary>
        /// Converts back the value
        /// </summary>
        /// <param name="value">The value to convert</param>
        /// <param name="targetType">Type that is being bound</param>
        /// <param name="parameter">Param used</param>
        /// <param name="language">Language</param>
        /// <returns>The value it's given</returns>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            // Mirrors Convert so that two-way bindings can be inspected as well.
            return value;
        }
    }
}
