using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml.Data;
using Solridex.Presentation.Layout;

namespace Solridex.Views.Converters
{
    /// <summary>
    /// Is used to return a specific value depending on the page state
    /// </summary>
    public class PageStateToCustomValueConverter : IValueConverter
    {
        /// <summary>
        /// Gets or sets the value stating what to apply if the page state is in landscape on a tablet
        /// </summary>
        public object TabletLandscapeValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value stating what to apply if the page state is big on a tablet
        /// </summary>
        public object TabletBigValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value stating what to apply if the page state is small on a tablet
        /// </summary>
        public object TabletSmallValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value stating what to apply if the page state is in portrait on a phone
        /// </summary>
        public object PhonePortraitValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value stating what to apply if the page state is in landscape on a phone
        /// </summary>
        public object PhoneLandscapeValue
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the value stating what to apply by default
        /// </summary>
        public object DefaultValue
        {
            get;
            set;
        }

        /// <summary>
        /// Converts the current page state into a custom value based on the parameters given
        /// </summary>
        /// <param name="value">The page state to convert</param>
        /// <param name="targetType">Unsupported</param>
        /// <param name="parameter">Unsupported</param>
        /// <param name="language">Unsupported</param>
        /// <returns>A custom value based on the converter\'s parameters passed on Xaml</returns>
        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "GenericApp")]
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            // The cast throws if the value is null or not a PageState.
            var state = (PageState)value;

            // PageState is used as a flag set, so each dimension is tested separately. For
            // example, SizePhone with OrientationPortrait picks the phone portrait value.
            if ((state & PageState.Phone) > 0 && (state & PageState.Portrait) > 0)
            {
                // An unset phone value falls back to DefaultValue.
                return this.PhonePortraitValue ?? this.DefaultValue;
            }

            if ((state & PageState.Phone) > 0 && (state & PageState.Landscape) > 0)
            {
                return this.PhoneLandscapeValue ?? this.DefaultValue;
            }

            if ((state & PageState.Tablet) > 0 && (state & PageState.Landscape) > 0)
            {
                return this.TabletLandscapeValue ?? this.DefaultValue;
            }

            if ((state & PageState.Tablet) > 0 && (state & PageState.Big) > 0)
            {
                return this.TabletBigValue ?? this.DefaultValue;
            }

            if ((state & PageState.Tablet) > 0 && (state & PageState.Small) > 0)
            {
                return this.TabletSmallValue ?? this.DefaultValue;
            }

            return this.DefaultValue;
        }

        /// <summary>
        /// Performs a convert back operation that throws a <see cref="System.NotSupportedException"/>
        /// </summary>
        /// <param name="value">Unsupported</param>
        /// <param name="targetType">Unsupported</param>
        /// <param name="parameter">Unsupported</param>
        /// <param name="language">Unsupported</param>
        /// <returns>Throws an exception</returns>
        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotSupportedException();
        }
    }
}
