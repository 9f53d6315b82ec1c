using System;

using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters
{
    /// <summary>
    /// WinRT Converter base class which centralizes the creation of 
    /// converters by providing a default implementation for 
    /// converters that only do a one-way (source to target) conversion.
    /// </summary>
    public abstract class ConverterBase : IValueConverter
    {
        /// <summary>
        /// Subclasses implement this. The binding's culture string is dropped, so derived
        /// converters never see it.
        /// </summary>
        protected abstract object Convert(object value, Type targetType, object parameter);

        object IValueConverter.Convert(object value, Type targetType, object parameter, string culture)
        {
            return Convert(value, targetType, parameter);
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            return ConvertBack(value, targetType, parameter);
        }

        /// <summary>
        /// This is the default for one-way converters. Binding back to the source throws unless a
        /// subclass overrides it.
        /// </summary>
        protected virtual object ConvertBack(object value, Type targetType, object parameter)
        {
            throw new NotSupportedException();
        }
    }
}
