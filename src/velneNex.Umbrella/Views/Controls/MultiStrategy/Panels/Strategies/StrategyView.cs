/*
 * Names three layouts, a list and two grid sizes, valued 0, 1 and 2 in declaration order, so List
 * is the default value.
 */
using System.Collections.Generic;
using velneNex.Umbrella.Views.Controls.VirtualizingPanel;
using velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies;
using velneNex.Umbrella.Views.Controls.VirtualizingPanel.Strategies.Mosaic;
using Windows.Foundation;
using Windows.Graphics.Display;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Controls.Primitives;

namespace velneNex.Umbrella.Views.Controls.MultiStrategy.Panels.Strategies
{
    public enum StrategyView
    {
        List,
        SmallGrid,
        LargeGrid
    }
}
