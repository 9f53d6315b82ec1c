using System.Linq;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Behaviors
{
    public static partial class PanelOrientationBehavior
    {
        /// <summary>
        /// Runs once, on the selection change the relayout of a new orientation causes: it puts
        /// back the item that was selected before, so the reader stays on the same page.
        /// </summary>
        private static void OnNextSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var flipView = sender as FlipView;
            if (flipView == null)
            {
                return;
            }

            flipView.SelectionChanged -= OnNextSelectionChanged;

            var previous = e.RemovedItems?.FirstOrDefault();
            if (previous != null && flipView.Items.Contains(previous))
            {
                flipView.SelectedItem = previous;
            }
        }
    }
}
