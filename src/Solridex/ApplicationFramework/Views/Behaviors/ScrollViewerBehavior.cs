using ApplicationFramework.Behaviors;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Views.Behaviors;
using System;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace ApplicationFramework.Views.Behaviors
{
    /// <summary>
    /// A behavior that adds support to scroll a scrollViewer with bindings.
    /// </summary>
    public class ScrollViewerBehavior : BehaviorBase<ScrollViewer>
    {
        #region Fields
        /// <summary>
        /// Snap point types are captured at attach time and restored after each programmatic
        /// scroll.
        /// </summary>
        private SnapPointsType _horizontalSnapPointsType;
        private SnapPointsType _verticalSnapPointsType;
        #endregion

        #region Properties
        /// <summary>
        /// IsHorizontal
        /// </summary>
        public static readonly DependencyProperty IsHorizontalProperty =
            DependencyProperty.Register("IsHorizontalMode",
                typeof(bool),
                typeof(ScrollViewerBehavior),
                new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether this instance is horizontal mode.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is horizontal mode; otherwise, <c>false</c>.
        /// </value>
        public bool IsHorizontalMode
        {
            get
            {
                return (bool)GetValue(IsHorizontalProperty);
            }
            set
            {
                SetValue(IsHorizontalProperty, value);
            }
        }

        /// <summary>
        /// OffsetPercentage dependency property
        /// </summary>
        public static readonly DependencyProperty OffsetPercentageProperty =
            DependencyProperty.Register("OffsetPercentage",
                typeof(double),
                typeof(ScrollViewerBehavior),
                new PropertyMetadata(0.0, OnOffsetPercentageChanged));

        /// <summary>
        /// Gets or sets the scroll offset as a percentage of the scrollable extent.
        /// </summary>
        public double OffsetPercentage
        {
            get { return (double)GetValue(OffsetPercentageProperty); }
            set { SetValue(OffsetPercentageProperty, value); }
        }

        /// <summary>
        /// Called when [offset percentage changed].
        /// </summary>
        /// <param name="d">The d.</param>
        /// <param name="e">The <see cref="DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnOffsetPercentageChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var behavior = d as ScrollViewerBehavior;
            double newValue = (double)e.NewValue;
            double oldValue = (double)e.OldValue;

            if (behavior == null)
            {
                return;
            }

            behavior.SetScrollOffsetPercentage(newValue, oldValue);
        }

        /// <summary>
        /// Positions the scrolling at the specified offset percentage.
        /// </summary>
        public void SetScrollOffsetPercentage(double offsetPercentage, double? previousOffsetPercentage = null)
        {
            // NaN on either the new or the previous value is treated as a reset: nothing scrolls,
            // and IsScrolling is cleared.
            if (double.IsNaN(offsetPercentage) || (previousOffsetPercentage.HasValue && double.IsNaN(previousOffsetPercentage.Value)))
            {
                // Mostly ignore the resetting of the OffsetPercentage for now...
                IsScrolling = false;
                return;
            }

            var scrollViewer = AssociatedObject;
            if (scrollViewer == null)
            {
                return;
            }

            if (IsHorizontalMode)
            {
                // While setting the Horizontal offset, we need to disable snap points.
                scrollViewer.HorizontalSnapPointsType = SnapPointsType.None;
                // The percentage maps onto the scrollable range. For example, extent 1000,
                // viewport 400 and 0.5 give an offset of 300.
                var horizontalOffset = (scrollViewer.ExtentWidth - scrollViewer.ActualWidth) * offsetPercentage;

                // When resetting the OffsetPercentage after a collection change, 
                // the extent might not be in sync with the collection changed event.
                if (!double.IsNaN(horizontalOffset))
                {
                    IsScrolling = true;
                    // Passing true disables animation, so the jump is immediate and snap points
                    // stay off only for this call.
                    scrollViewer.ChangeView(horizontalOffset, null, null, true);
                }
                scrollViewer.HorizontalSnapPointsType = _horizontalSnapPointsType;
            }
            else
            {
                // Snapping is turned off so the exact computed offset is not pulled to a snap
                // point.
                scrollViewer.VerticalSnapPointsType = SnapPointsType.None;
                var verticalOffset = (scrollViewer.ExtentHeight - scrollViewer.ActualHeight) * offsetPercentage;

                if (!double.IsNaN(verticalOffset))
                {
                    IsScrolling = true;
                    scrollViewer.ChangeView(null, verticalOffset, null, true);
                }
                scrollViewer.VerticalSnapPointsType = _verticalSnapPointsType;
            }

            // This forces layout so the new offset takes effect before the method returns.
            scrollViewer.UpdateLayout();
        }

        /// <summary>
        /// IsScrolling flag
        /// </summary>
        public static readonly DependencyProperty IsScrollingProperty = DependencyProperty.Register(
            "IsScrolling",
            typeof(bool),
            typeof(ScrollViewerBehavior),
            new PropertyMetadata(false)
            );

        /// <summary>
        /// Gets a value indicating if the scrollViewer is scrolling.
        /// </summary>
        public bool IsScrolling
        {
            get { return (bool)GetValue(IsScrollingProperty); }
            set { SetValue(IsScrollingProperty, value); }
        }
        #endregion

        /// <summary>
        /// Called when the behavior is attached to the associated object.
        /// </summary>
        protected override IDisposable Attach()
        {
            // Backup Snap Points Type.
            _horizontalSnapPointsType = AssociatedObject.HorizontalSnapPointsType;
            _verticalSnapPointsType = AssociatedObject.VerticalSnapPointsType;

            // Both event subscriptions are made before the initial scroll, so its events update
            // IsScrolling.
            var isScrollingOnViewChangingDisposable = IsScrollingOnViewChanging();

            var isNotScrollingOnViewChangedDisposable = IsNotScrollingOnViewChanged();

            // Applies any value bound before attach.
            SetScrollOffsetPercentage(OffsetPercentage);

            return new CompositeDisposable(isScrollingOnViewChangingDisposable, isNotScrollingOnViewChangedDisposable);
        }

        /// <summary>
        /// Ares the not scrolling on view changed.
        /// </summary>
        /// <returns></returns>
        private IDisposable IsNotScrollingOnViewChanged()
        {
            return Observable.FromEventPattern<ScrollViewerViewChangedEventArgs>(
              h => AssociatedObject.ViewChanged += h,
              h => AssociatedObject.ViewChanged -= h, DispatcherScheduler)
              .Throttle(TimeSpan.FromMilliseconds(20), DispatcherScheduler)
              .Subscribe(eventArgs =>
              {
                  SetOffsetPercentages();
                  IsScrolling = false;
              },
              e => this.Log().Error("An error occurred in {0} ViewChanged subscription.".InvariantCultureFormat("ScrollViewerBehavior"), e));
        }

        /// <summary>
        /// Ares the scrolling on view changing.
        /// </summary>
        /// <returns></returns>
        private IDisposable IsScrollingOnViewChanging()
        {
            return Observable.FromEventPattern<ScrollViewerViewChangingEventArgs>(
                h => AssociatedObject.ViewChanging += h,
                h => AssociatedObject.ViewChanging -= h, DispatcherScheduler)
                .Subscribe(eventArgs =>
                {
                    // Every view change, including ones started by the user, marks the viewer as
                    // scrolling.
                    IsScrolling = true;
                },
                e => this.Log().Error("An error occurred in {0} ViewChanging subscription.".InvariantCultureFormat("ScrollViewerBehavior"), e));
        }

        /// <summary>
        /// Sets the offset percentages based on the current scroll offsets.
        /// </summary>
        private void SetOffsetPercentages()
        {
            var scrollViewer = AssociatedObject;
            if (IsHorizontalMode)
            {
                // When content fits the viewport the divisor is zero, giving NaN or infinity,
                // which SetScrollOffsetPercentage then ignores.
                OffsetPercentage = scrollViewer.HorizontalOffset / (scrollViewer.ExtentWidth - scrollViewer.ActualWidth);
            }
            else
            {
                OffsetPercentage = scrollViewer.VerticalOffset / (scrollViewer.ExtentHeight - scrollViewer.ActualHeight);
            }

            // Pushes the value to a binding source that uses explicit updates. Writing
            // OffsetPercentage also re-enters SetScrollOffsetPercentage.
            this.ManuallyUpdateExplicitSourceBinding(OffsetPercentageProperty);
        }
    }
}
