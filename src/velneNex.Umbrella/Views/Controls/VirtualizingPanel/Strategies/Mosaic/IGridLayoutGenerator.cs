/*
 * Contract that maps an item index to a rectangle, with a function, given through
 * SetCellMeasuringMethod, that turns a Cell into a Rect.
 */
using System;
using velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic;
using Windows.Foundation;
using Windows.UI.Xaml.Shapes;

namespace velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic
{
    public interface IGridLayoutGenerator
    {
        void SetCellMeasuringMethod(Func<Cell, Rect> cellMeasuringMethod);
        Rect GetPosition(int index);
    }
}
