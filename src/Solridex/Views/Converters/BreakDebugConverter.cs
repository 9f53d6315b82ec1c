using System;
using System.Diagnostics;
using Windows.UI.Xaml.Data;

namespace Solridex.Views.Converters
{
    /// <summary>
    /// Converter designed to break at a certain part of binding, to inspect items bound
    /// </summary>
    public class BreakDebugConverter : IValueConverter
    {
        /// <summary>
        /// Convert method to freeze at breakpoint for debugging
        /// </summary>
        /// <param name="value">Value being bound</param>
        /// <param name="targetType">Type that is being bound</param>
        /// <param name="parameter">The param used</param>
        /// <param name="language">The language</param>
        /// <returns>The value being bound</returns>
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // Breaks only when a debugger is attached, so release runs pass the value through
            // unchanged.
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
            return value;
        }

        /// <summary>
        /// Convert method to freeze at breakpoint for debugging
        /// </summary>
        /// <param name="value">Value being bound</param>
        /// <param name="targetType">Type that is being bound</param>
        /// <param name="parameter">The param used</param>
        /// <param name="language">The language</param>
        /// <returns>The value being bound</returns>
        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
            return value;
        }
    }
}
