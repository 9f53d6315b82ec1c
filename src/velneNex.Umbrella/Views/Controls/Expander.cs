/*
 * Switches a collapsible content control between two visual states, Opened and Closed, based on
 * IsOpened. A change to IsOpened or to PresenterHeight runs UpdateOpenVisualStates with
 * transitions, while OnLoaded applies the current state without them. On each measure pass, the
 * content's natural height is recorded in PresenterHeight while that value is still zero, and
 * setting it re-applies the visual state. A data context change resets IsOpened to false, so
 * content for new data starts closed.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Windows.Foundation;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace velneNex.Umbrella.Views.Controls
{
    /// <summary>
    /// Definition of the published states of an Expander control.
    /// </summary>
    [TemplateVisualState(Name = __openedState, GroupName = __openStateGroup)]
    [TemplateVisualState(Name = __closedState, GroupName = __openStateGroup)]
    public sealed class Expander : ContentControl, IDataContextChanged<Expander>
    {
        private void InitPartial()
        {
            DataContextChangedHelper<Expander>.Bind(this);
        }

        /// <summary>
        /// These names appear both in the TemplateVisualState attributes and in the GoToState
        /// calls. The control template's VisualStateGroup and states must use the same strings, or
        /// GoToState finds no state to go to.
        /// </summary>
        const string __openStateGroup = "OpenStates";
        const string __openedState = "Opened";
        const string __closedState = "Closed";

        /// <summary>
        /// The IsOpened dependency property.
        /// </summary>
        public static readonly DependencyProperty IsOpenedProperty = DependencyProperty.Register(
            "IsOpened",
            typeof(bool),
            typeof(Expander),
            new PropertyMetadata(default(bool), OnIsOpenedChanged));

        /// <summary>
        /// Gets or sets whether the Expander is expanded.
        /// </summary>
        public bool IsOpened
        {
            get { return (bool)GetValue(IsOpenedProperty); }
            set { SetValue(IsOpenedProperty, value); }
        }

        /// <summary>
        /// IsOpenedProperty property changed handler.
        /// </summary>
        /// <param name="d">Expander that changed its IsOpened.</param>
        /// <param name="e">Event data.</param>
        private static void OnIsOpenedChanged(object d, DependencyPropertyChangedEventArgs e)
        {
            (d as Expander)?.UpdateOpenVisualStates(useTransitions: true);
        }

        public static readonly DependencyProperty HeaderProperty =
          DependencyProperty.Register("Header", typeof(object), typeof(Expander), new PropertyMetadata(null));
        public object Header
        {
            get { return (object)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public static readonly DependencyProperty HeaderTemplateProperty =
          DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(Expander), new PropertyMetadata(null));
        public DataTemplate HeaderTemplate
        {
            get { return (DataTemplate)GetValue(HeaderTemplateProperty); }
            set { SetValue(HeaderTemplateProperty, value); }
        }

        public static readonly DependencyProperty PresenterHeightProperty =
          DependencyProperty.Register("PresenterHeight", typeof(double), typeof(Expander), new PropertyMetadata(0.0,OnPresenterHeight));

		/// <summary>
		/// Snaps to the state that matches IsOpened without animation, so a control that is already
		/// open when loaded does not play the opening transition.
		/// </summary>
		private void OnLoaded(object s, RoutedEventArgs e) { UpdateOpenVisualStates(false); }

		private static void OnPresenterHeight(object d, DependencyPropertyChangedEventArgs e)
		{
			(d as Expander)?.UpdateOpenVisualStates(useTransitions: true);
		}

		public double PresenterHeight
		{
			get { return (double)GetValue(PresenterHeightProperty); }
			set { SetValue(PresenterHeightProperty, value); }
		}

		#region Updates
		private void UpdateContentHeight()
        {
            // Measures only while PresenterHeight is 0, so a height that was set from outside or
            // measured once is kept. If the measured height is itself 0, the measurement repeats
            // on every measure pass.
            if (PresenterHeight == 0)
            {
                var originalFramework = Content as FrameworkElement;
                // Content that is not an element, such as a string or a data object, cannot be
                // measured directly. A throwaway ContentPresenter with the same content, template
                // and selector is built and measured in its place.
                if (originalFramework == null) //we need to measure it
                {
                    var content = new ContentPresenter()
                    {
                        Content = Content,
                        ContentTemplate = ContentTemplate,
                        ContentTemplateSelector = ContentTemplateSelector,
                    };
                    // An infinite available size gives the full natural height rather than one
                    // clipped to the current layout slot.
                    content.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    PresenterHeight = content.DesiredSize.Height;
                }
                else
                {
                    originalFramework.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    PresenterHeight = originalFramework.DesiredSize.Height;
                }
            }
        }

        /// <summary>
        /// Changes to the correct visual state for the Expander.
        /// </summary>
        /// <param name="useTransitions">True to use transitions when updating the visual state, false to snap directly to the new visual state.</param>
        private void UpdateOpenVisualStates(bool useTransitions)
        {
            if (IsOpened)
            {
                VisualStateManager.GoToState(this, __openedState, useTransitions);
            }
            else
            {
                VisualStateManager.GoToState(this, __closedState, useTransitions);
            }
        }
        #endregion

        #region IDataContextChanged<Expander> Members

        /// <summary>
        /// Closes the expander whenever the data context changes, so content bound to the new data
        /// starts collapsed.
        /// </summary>
        void IDataContextChanged<Expander>.OnDataContextChanged(Expander sender, DataContextChangedEventArgs e)
        {
            IsOpened = false;
        } 
        #endregion

		/// <summary>
		/// The base size is returned unchanged. UpdateContentHeight runs after the base measure
		/// only to record PresenterHeight.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize)
		{
			var size = base.MeasureOverride(availableSize);
			UpdateContentHeight();
			return size;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			return base.ArrangeOverride(finalSize);
		}
	}
}
