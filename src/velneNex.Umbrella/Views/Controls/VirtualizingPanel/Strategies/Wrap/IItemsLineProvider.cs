/*
 * Contract that builds one ItemsLine from a sequence of items, for a given orientation and line
 * length.
 */
using System.Collections.Generic;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Wrap
{
    public interface IItemsLineProvider
    {
        ItemsLine BuildLine(IEnumerable<object> items, Orientation orientation, double lineLength);
    }
}
