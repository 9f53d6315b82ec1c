using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Views.Controls
{
    [TemplatePart(Name = MainPresenterPartName, Type = typeof(ContentPresenter))]
    [TemplatePart(Name = MenuPresenterPartName, Type = typeof(ContentPresenter))]
    [TemplatePart(Name = OutsideAreaPartName, Type = typeof(UIElement))]
    [TemplateVisualState(GroupName = MenuVisualStatesName, Name = ClosedVisualStateName)]
    [TemplateVisualState(GroupName = MenuVisualStatesName, Name = OpenedVisualStateName)]
    public class SideMenuContentControl : ContentControl
    {
        /// <summary>
        /// These names must match the x:Name parts and visual states in the control's style.
        /// Renaming one side alone breaks the lookup.
        /// </summary>
        private const string MenuVisualStatesName = "MenuStates";
        private const string OpenedVisualStateName = "Opened";
        private const string ClosedVisualStateName = "Closed";
        private const string MainPresenterPartName = "PART_MainPresenter";
        private const string MenuPresenterPartName = "PART_SideMenuPresenter";
        private const string OutsideAreaPartName = "PART_OutsideArea";

        public SideMenuContentControl()
        {
            // Makes the default style keyed by this type apply, which provides the template parts.
            this.DefaultStyleKey = typeof(SideMenuContentControl);
        }

        /// <summary>
        /// Identifies the <see cref="IsOpened"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsOpenedProperty =
            DependencyProperty.Register(nameof(IsOpened), typeof(bool), typeof(SideMenuContentControl), new PropertyMetadata(false, OnIsOpenedChanged));

        /// <summary>
        /// Gets or sets whether the menu should be visible.
        /// </summary>
        /// <value><c>true</c> if the menu is opened; otherwise, <c>false</c>.</value>
        public bool IsOpened
        {
            get { return (bool)this.GetValue(IsOpenedProperty); }
            set { this.SetValue(IsOpenedProperty, value); }
        }

        /// <summary>
        /// Callback called when IsOpened changed.
        /// </summary>
        private static void OnIsOpenedChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            // Transitions are enabled, so the switch can animate. Both state names must exist in
            // the MenuStates group.
            VisualStateManager.GoToState(obj as Control, (bool)args.NewValue ? OpenedVisualStateName : ClosedVisualStateName, true);
        }

        /// <summary>
        /// Identifies the <see cref="IsMenuAvailable"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsMenuAvailableProperty =
            DependencyProperty.Register(nameof(IsMenuAvailable), typeof(bool), typeof(SideMenuContentControl), new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets whether the menu is available.
        /// </summary>
        /// <value><c>true</c> if the menu is available; otherwise, <c>false</c>.</value>
        public bool IsMenuAvailable
        {
            get { return (bool)this.GetValue(IsMenuAvailableProperty); }
            set { this.SetValue(IsMenuAvailableProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="SideMenuContent"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SideMenuContentProperty =
            DependencyProperty.Register(nameof(SideMenuContent), typeof(object), typeof(SideMenuContentControl), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the content displayed in the menu.
        /// </summary>
        public object SideMenuContent
        {
            get { return this.GetValue(SideMenuContentProperty); }
            set { this.SetValue(SideMenuContentProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="IsNotificationsMarkerVisible"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsNotificationsMarkerVisibleProperty =
            DependencyProperty.Register(nameof(IsNotificationsMarkerVisible), typeof(bool), typeof(SideMenuContentControl), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether to display the notification marker.
        /// </summary>
        /// <value>
        /// <c>true</c> if the notification marker is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsNotificationsMarkerVisible
        {
            get { return (bool)this.GetValue(IsNotificationsMarkerVisibleProperty); }
            set { this.SetValue(IsNotificationsMarkerVisibleProperty, value); }
        }

        /// <summary>
        /// Identifies the <see cref="SideMenuContentTemplate"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty SideMenuContentTemplateProperty =
            DependencyProperty.Register(nameof(SideMenuContentTemplate), typeof(DataTemplate), typeof(SideMenuContentControl), new PropertyMetadata(null));

        /// <summary>
        /// Gets or sets the DataTemplate in the menu.
        /// </summary>
        public DataTemplate SideMenuContentTemplate
        {
            get { return (DataTemplate)this.GetValue(SideMenuContentTemplateProperty); }
            set { this.SetValue(SideMenuContentTemplateProperty, value); }
        }

        protected override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must contain a UIElement named PART_OutsideArea.
            var outsideArea = this.GetTemplateChild(OutsideAreaPartName) as UIElement;
            // The handler is added each time a template is applied to this control.
            outsideArea.Tapped += this.OnOutsideTapped;
        }

        private void OnOutsideTapped(object sender, Windows.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            // Marked handled so the tap does not route on to parent elements.
            e.Handled = true;
            // Tapping outside only closes the menu. Opening is always left to whoever sets
            // IsOpened.
            this.IsOpened = false;
        }
    }
}
