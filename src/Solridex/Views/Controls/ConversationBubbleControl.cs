/*
 * Templated control whose single UIElement child, written directly inside the element in XAML, is
 * stored in the Content dependency property because of the ContentProperty attribute. Its look
 * comes from the default style keyed on its own type, so a matching style must exist.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace Solridex.Views.Controls
{
    [ContentProperty(Name = "Content")]
    public class ConversationBubbleControl : Windows.UI.Xaml.Controls.Control
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(Windows.UI.Xaml.UIElement), typeof(ConversationBubbleControl), new PropertyMetadata(default(Windows.UI.Xaml.UIElement)));

        public ConversationBubbleControl()
        {
            this.DefaultStyleKey = typeof(ConversationBubbleControl);
        }

        public UIElement Content
        {
            get
            {
                return (UIElement)GetValue(ConversationBubbleControl.ContentProperty);
            }

            set
            {
                SetValue(ConversationBubbleControl.ContentProperty, value);
            }
        }
    }
}
