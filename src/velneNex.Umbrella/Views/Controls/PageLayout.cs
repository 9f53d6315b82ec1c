/*
 * A lookless page shell. It holds values for a header with background and template, a logo
 * template, a back button with command, visibility and style, the page content with its template,
 * and a scroll viewer style. The class contains no logic, so where and whether each value appears
 * is decided by the control template in its default style.
 */
namespace velneNex.Umbrella.Views.Controls
{
    using System.Windows.Input;

    using Windows.UI.Xaml;
    using Windows.UI.Xaml.Controls;
    using Windows.UI.Xaml.Media;

    public class PageLayout : Control
    {
        public static readonly DependencyProperty HeaderBackgroundProperty = DependencyProperty.Register("HeaderBackground", typeof(Brush), typeof(PageLayout), new PropertyMetadata(null));
        /// <summary>
        /// Null by default. Nothing in this class invokes it, so any back action depends on
        /// whatever binds to it.
        /// </summary>
        public static readonly DependencyProperty NavigateBackProperty = DependencyProperty.Register("NavigateBack", typeof(ICommand), typeof(PageLayout), new PropertyMetadata(null));
        /// <summary>
        /// The only property here with a non-null default: the back button starts Visible.
        /// </summary>
        public static readonly DependencyProperty BackButtonVisibilityProperty = DependencyProperty.Register("BackButtonVisibility", typeof(Visibility), typeof(PageLayout), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(PageLayout), new PropertyMetadata(null));
        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(PageLayout), new PropertyMetadata(null));
        public static readonly DependencyProperty LogoTemplateProperty = DependencyProperty.Register("LogoTemplate", typeof(DataTemplate), typeof(PageLayout), new PropertyMetadata(null));
        /// <summary>
        /// PageLayout derives from Control, not ContentControl, so this Content is its own
        /// property. It shows only where the template places it, typically paired with
        /// ContentTemplate.
        /// </summary>
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(PageLayout), new PropertyMetadata(null));
        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(PageLayout), new PropertyMetadata(null));
        /// <summary>
        /// Both styles default to null, and this class never applies them itself.
        /// </summary>
        public static readonly DependencyProperty BackButtonStyleProperty = DependencyProperty.Register("BackButtonStyle", typeof(Style), typeof(PageLayout), new PropertyMetadata(null));
        public static readonly DependencyProperty ScrollViewerStyleProperty = DependencyProperty.Register("ScrollViewerStyle", typeof(Style), typeof(PageLayout), new PropertyMetadata(null));

        public PageLayout()
        {
            // Makes the platform look up the default style keyed by PageLayout. Without a matching
            // style the control has no template and renders nothing.
            DefaultStyleKey = typeof(PageLayout);
        }

        public Brush HeaderBackground
        {
            get { return (Brush)GetValue(HeaderBackgroundProperty); }
            set { SetValue(HeaderBackgroundProperty, value); }
        }

        public ICommand NavigateBack
        {
            get { return (ICommand)GetValue(NavigateBackProperty); }
            set { SetValue(NavigateBackProperty, value); }
        }

        public Visibility BackButtonVisibility
        {
            get { return (Visibility)GetValue(BackButtonVisibilityProperty); }
            set { SetValue(BackButtonVisibilityProperty, value); }
        }

        public object Header
        {
            get { return GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        public DataTemplate LogoTemplate
        {
            get { return (DataTemplate)GetValue(LogoTemplateProperty); }
            set { SetValue(LogoTemplateProperty, value); }
        }

        public object Content
        {
            get { return GetValue(ContentProperty); }
            set { SetValue(ContentProperty, value); }
        }

        public DataTemplate ContentTemplate
        {
            get { return (DataTemplate)GetValue(ContentTemplateProperty); }
            set { SetValue(ContentTemplateProperty, value); }
        }

        public Style BackButtonStyle
        {
            get { return (Style)GetValue(BackButtonStyleProperty); }
            set { SetValue(BackButtonStyleProperty, value); }
        }

        public Style ScrollViewerStyle
        {
            get { return (Style)GetValue(ScrollViewerStyleProperty); }
            set { SetValue(ScrollViewerStyleProperty, value); }
        }
    }
}
