/*
 * Wraps a string value in the BeginWith and EndWith affixes. Conversion back is not supported.
 */
using System;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    [Legacy("NV0054")]
    public class ConcatConverter : IValueConverter
    {
        public string BeginWith { get; set; }
        public string EndWith { get; set; }

        public object Convert(object value, Type targetType, object parameter, string culture)
        {
            // Non-string values count as empty. With BeginWith "(" and EndWith ")", "x" gives
            // "(x)" and the number 5 gives "()".
            var str = value as string ?? string.Empty;
            // A null affix adds nothing, because string concatenation treats null as empty.
            return BeginWith + str + EndWith;
        }

        public object ConvertBack(object value, Type targetType, object parameter, string culture)
        {
            throw new NotSupportedException();
        }
    }
}
