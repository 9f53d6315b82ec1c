/*
 * Lets code focus a control without naming a focus state, always using Programmatic.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Components.Search.Views
{
    internal static class ControlExtensions
    {
        internal static void Focus(this Control control)
        {
            control.Focus(FocusState.Programmatic);
        }
    }
}
