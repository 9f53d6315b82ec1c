/*
 * For a null value, returns a BitmapImage built from the converter parameter read as a relative or
 * absolute URI, or null when the parameter is not a string. ConvertBack returns the value when it
 * is a byte array and null otherwise.
 */
using System;
using System.IO;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media.Imaging;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    [Legacy("NV0054")]
    public class BytesToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            if (value == null)
                return (parameter as string) == null ? null : new BitmapImage(new Uri(parameter as string, UriKind.RelativeOrAbsolute));

            new MemoryStream((byte[])value);
            throw new NotSupportedException();
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            return value as byte[];
        }
    }
}
