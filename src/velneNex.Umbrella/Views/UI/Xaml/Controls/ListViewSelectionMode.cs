/*
 * Selection modes None to Extended, valued 0 to 3; None is default.
 */
using System;

namespace velneNex.Umbrella.Views.UI.Xaml.Controls
{
    public enum ListViewSelectionMode
    {
        None,
        Single,
        Multiple,
        Extended
    }
}
