using System;
using System.Reactive.Disposables;
using velneNex.Umbrella.Views.Behaviors;
using Windows.UI.Xaml;

namespace Solridex.Views.Behaviors
{
    /// <summary>
    /// Sets the Control's height to a given value when the page is in a small state, and makes
    /// the Control take up the remaining space otherwise.
    /// </summary>
    public class HeightBasedOnPageStateBehavior : BehaviorBase<FrameworkElement>
    {
        /// <summary>
        /// Changing either value re-runs Attach, so the height follows page state changes without a
        /// separate callback.
        /// </summary>
        public static readonly DependencyProperty IsSmallProperty =
            DependencyProperty.Register("IsSmall", typeof (bool), typeof (HeightBasedOnPageStateBehavior),
                new PropertyMetadata(default(bool), ReAttachOnValueChanged));

        public static readonly DependencyProperty DesiredHeightProperty =
            DependencyProperty.Register("DesiredHeight", typeof (double), typeof (HeightBasedOnPageStateBehavior),
                new PropertyMetadata(default(double), ReAttachOnValueChanged));

        public bool IsSmall
        {
            get { return (bool)GetValue(IsSmallProperty); }
            set { SetValue(IsSmallProperty, value); }
        }

        public double DesiredHeight
        {
            get { return (double)GetValue(DesiredHeightProperty); }
            set { SetValue(DesiredHeightProperty, value); }
        }

        /// <summary>
        /// Applies the height once per attach and holds no subscription, so an empty disposable is
        /// returned.
        /// </summary>
        protected override IDisposable Attach()
        {
            // NaN clears any explicit height so layout can stretch the element into the remaining
            // space; DesiredHeight defaults to 0, which collapses the element if IsSmall is set
            // without it.
            AssociatedObject.Height = IsSmall ? DesiredHeight : double.NaN;

            return Disposable.Empty;
        }
    }
}
