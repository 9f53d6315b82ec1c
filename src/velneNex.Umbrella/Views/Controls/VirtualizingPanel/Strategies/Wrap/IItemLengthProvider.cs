/*
 * Contract giving an item's length along an orientation, from available and maximum lengths.
 */
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap
{
    public interface IItemLengthProvider
    {
        ItemLength GetLength(object item, Orientation orientation, double available, double max);
    }
}
