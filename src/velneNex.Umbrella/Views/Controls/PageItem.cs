/*
 * A ContentControl whose default style is looked up by the PageItem type key.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Controls
{
    public class PageItem : ContentControl
    {
        public PageItem()
        {
            this.DefaultStyleKey = typeof(PageItem);
        }
    }
}
