using velneNex.Umbrella.Views.Behaviors;
using System;
using System.Reactive.Disposables;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Solridex.Views.Behaviors
{
	/// <summary>
	/// Picks one of three styles for the associated element from IsSmall and whether a status bar
	/// can show.
	/// </summary>
	public class StatusBarPageStateStyleBehavior : BehaviorBase<FrameworkElement>
    {
		/// <summary>
		/// IsSmall and BigStyle re-attach on change; the two small styles do not, so changing those
		/// alone does not restyle.
		/// </summary>
		public static readonly DependencyProperty IsSmallProperty =
			DependencyProperty.Register("IsSmall", typeof(bool), typeof(StatusBarPageStateStyleBehavior), new PropertyMetadata(true, ReAttachOnValueChanged));

		public static readonly DependencyProperty SmallWithStatusBarStyleProperty =
			DependencyProperty.Register("SmallWithStatusBarStyle", typeof(Style), typeof(StatusBarPageStateStyleBehavior), new PropertyMetadata(null));

		public static readonly DependencyProperty SmallWithoutStatusBarStyleProperty =
			DependencyProperty.Register("SmallWithoutStatusBarStyle", typeof(Style), typeof(StatusBarPageStateStyleBehavior), new PropertyMetadata(null));

		public static readonly DependencyProperty BigStyleProperty =
			DependencyProperty.Register("BigStyle", typeof(Style), typeof(StatusBarPageStateStyleBehavior), new PropertyMetadata(null, ReAttachOnValueChanged));

		public bool IsSmall
		{
			get { return (bool)GetValue(IsSmallProperty); }
			set { SetValue(IsSmallProperty, value); }
		}

		public Style SmallWithStatusBarStyle
		{
			get { return (Style)GetValue(SmallWithStatusBarStyleProperty); }
			set { SetValue(SmallWithStatusBarStyleProperty, value); }
		}

		public Style SmallWithoutStatusBarStyle
		{
			get { return (Style)GetValue(SmallWithoutStatusBarStyleProperty); }
			set { SetValue(SmallWithoutStatusBarStyleProperty, value); }
		}

		public Style BigStyle
		{
			get { return (Style)GetValue(BigStyleProperty); }
			set { SetValue(BigStyleProperty, value); }
		}

#if WINDOWS_PHONE_APP
		private bool _canHaveStatusBar = true;
#else
		private bool _canHaveStatusBar;
#endif

		/// <summary>
		/// Attach applies the style that IsSmall and the status bar pick, as UpdateStyle does.
		/// </summary>
		protected override IDisposable Attach()
        {
            UpdateStyle();
            return Disposable.Empty;
        }

        /// <summary>
        /// Does nothing before the behavior is attached.
        /// </summary>
        public void UpdateStyle()
        {
            if (AssociatedObject != null)
            {
                // Small layouts choose by status bar; big layouts use BigStyle either way.
                AssociatedObject.Style = IsSmall ? (_canHaveStatusBar ? SmallWithStatusBarStyle : SmallWithoutStatusBarStyle) : BigStyle;
            }
        }
    }
}
