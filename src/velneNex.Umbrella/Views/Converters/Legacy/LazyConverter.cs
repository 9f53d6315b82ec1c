/*
 * Delays getting the real converter until it is needed. Every call goes through the stored factory
 * to reach that converter.
 */
using System;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    [Legacy("NV0054")]
    public class LazyConverter : IValueConverter
    {
        private readonly Func<IValueConverter> _converter;

        public LazyConverter(Func<IValueConverter> converter)
        {
            // The factory is wrapped by AsMemoized. Convert and ConvertBack invoke that wrapper
            // each time rather than holding a converter themselves.
            _converter = converter.AsMemoized();
        }

        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            return _converter().Convert(value, targetType, parameter, culture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            return _converter().ConvertBack(value, targetType, parameter, culture);
        }
    }
}
