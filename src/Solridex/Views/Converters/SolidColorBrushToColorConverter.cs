/*
 * Converts a SolidColorBrush to the text of its Color via Color.ToString, so the color can be
 * shown as a string. Any other input becomes fixed placeholder text.
 */
using System.Diagnostics.CodeAnalysis;
using Windows.UI;
using Windows.UI.Xaml.Data;
using Windows.UI.Xaml.Media;

namespace Solridex.Views.Converters
{
    public class SolidColorBrushToColorConverter : IValueConverter
    {
        [SuppressMessage("velnenex.FXCop", "NV2001", Justification = "There's no overload that specifies a CultureInfo parameter")]
        public object Convert(object value, System.Type targetType, object parameter, string language)
        {
            var brush = value as SolidColorBrush;

            if (brush != null)
            {
                return brush.Color.ToString();
            }

            // Null and non-brush inputs return this literal rather than null, so the target always
            // receives a string.
            return "{null}";
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, string language)
        {
            throw new System.NotImplementedException();
        }
    }
}
