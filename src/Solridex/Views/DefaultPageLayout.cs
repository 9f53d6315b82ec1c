/*
 * Templated page layout control that holds a Content element plus Header and HeaderTemplate values
 * for its default style to present. ContentProperty makes a child element written inside the
 * control in XAML go to Content. None of the three properties has a change callback, so any visual
 * effect comes from the template's bindings.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Markup;

namespace Solridex.Views
{
    [System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage", "NV2002", Justification = "UI Toolkit")]
    [ContentProperty(Name = "Content")]
    public class DefaultPageLayout : Control
    {
        public DefaultPageLayout()
        {
            // Makes the control take its template from the default style keyed on
            // DefaultPageLayout.
            this.DefaultStyleKey = typeof(DefaultPageLayout);
        }

        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.Register("Content", typeof(UIElement), typeof(DefaultPageLayout), new PropertyMetadata(null));

        public UIElement Content
        {
            get { return (UIElement)GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }


        /// <summary>
        /// Header accepts any object, so a template can present it through HeaderTemplate.
        /// </summary>
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(object), typeof(DefaultPageLayout), new PropertyMetadata(null));

        public object Header
        {
            get { return (object)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public static readonly DependencyProperty HeaderTemplateProperty =
            DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(DefaultPageLayout), new PropertyMetadata(null));

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }
    }
}
