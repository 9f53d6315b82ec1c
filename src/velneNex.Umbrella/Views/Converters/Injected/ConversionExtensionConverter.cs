/*
 * Converts a bound value to the binding's target type through an injected IConversionExtensions,
 * applying the binding's culture name when one is given. Null values pass through as null. A
 * non-null converter parameter is rejected, and ConvertBack follows the same path as Convert.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using velneNex.Umbrella.Conversion;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Injected
{
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "parameter", Justification = "It's validated.")]
    [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "value", Justification = "It's validated.")]
    public class ConversionExtensionConverter : IValueConverter
    {
        private IConversionExtensions _extensions;

        public ConversionExtensionConverter(IConversionExtensions extensions)
        {
            // The extensions instance is required because every non-null conversion goes through
            // it.
            _extensions = extensions.Validation().NotNull("extensions");
        }

        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            if(parameter != null)
                throw new ArgumentException("This converter does not use any parameters");

            if (value == null)
                return null;

            // The value is first wrapped by Conversion and then converted with To. A blank culture
            // passes a null CultureInfo, while a name such as "fr-FR" becomes a CultureInfo, whose
            // constructor throws for names it does not recognize.
            return string.IsNullOrWhiteSpace(culture) ? _extensions.To(_extensions.Conversion(value), targetType, (CultureInfo)null) : _extensions.To(_extensions.Conversion(value), targetType, new CultureInfo(culture));
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            // Converting back uses the forward logic with the back target type, so the parameter
            // and null rules are the same in both directions.
            return Convert(value, targetType, parameter, culture);
        }
    }
}
