using velneNex.Umbrella.Views.Converters;
using System;
using Windows.UI.Xaml;
using Solridex.Presentation.Entities;

namespace Solridex.Views.Converters
{
    /// <summary>
    /// Converter of <see cref="LibraryMode"/> to a <see cref="Visibility"/> value.
    /// </summary>
    public class LibraryModeToVisibilityConverter : ConverterBase
    {
        /// <summary>
        /// Gets or sets the <see cref="LibraryMode"/> that will be converted as visible.
        /// </summary>
        /// <value>
        /// The <see cref="LibraryMode"/> that will be converted as visible.
        /// </value>
        public LibraryMode VisibleLibraryMode { get; set; }

        /// <summary>
        /// Converts the specified value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <param name="targetType">Type of the target.</param>
        /// <param name="parameter">The parameter.</param>
        /// <returns></returns>
        protected override object Convert(object value, Type targetType, object parameter)
        {
            // Guards the cast below: a null value or one that is not defined in LibraryMode
            // becomes Collapsed instead of matching VisibleLibraryMode.
            var isValueValid = value != null && Enum.IsDefined(typeof(LibraryMode), value);

            return (isValueValid && (this.VisibleLibraryMode == (LibraryMode)value)) ? Visibility.Visible : Visibility.Collapsed;
        }
    }
}
