/*
 * Specializes BooleanToValueConverter for double, so XAML can set TrueValue and FalseValue as
 * numbers.
 */
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    public class BooleanToDouble : BooleanToValueConverter<double>
    {
        public override double TrueValue { get; set; }

        public override double FalseValue { get; set; }
    }
}
