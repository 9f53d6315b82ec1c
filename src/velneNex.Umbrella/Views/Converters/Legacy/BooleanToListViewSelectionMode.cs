/*
 * Specializes BooleanToValueConverter for ListViewSelectionMode, so XAML can set the selection
 * mode used for each boolean state.
 */
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Data;

namespace velneNex.Umbrella.Views.Converters.Legacy
{
    public class BooleanToListViewSelectionMode : BooleanToValueConverter<ListViewSelectionMode>
    {
        public override ListViewSelectionMode TrueValue { get; set; }

        public override ListViewSelectionMode FalseValue { get; set; }
    }
}
