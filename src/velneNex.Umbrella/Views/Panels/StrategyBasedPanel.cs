/*
 * Base panel that hands measuring and arranging to a pluggable strategy object held in a
 * dependency property. Changing Strategy attaches the new strategy, disposes the previous
 * attachment and requests a new measure; subclasses use LayoutChanged as a property callback to
 * get the same remeasure. Each layout pass gives the strategy a snapshot array of the children. It
 * reports a zero size instead when there is no strategy, no width or no children, or when the
 * panel is collapsed.
 */
using System;
using System.Reactive.Disposables;
using Windows.Foundation;
using System.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace velneNex.Umbrella.Views.Panels {

    public class StrategyBasedPanel : Panel {

        public static readonly Size ZeroSize = new Size(0, 0);
        public static readonly Point ZeroPoint = new Point(0, 0);
        public static readonly Rect ZeroRect = new Rect(ZeroPoint, ZeroSize);

        public static readonly DependencyProperty StrategyProperty =
            DependencyProperty.Register("Strategy", typeof(IPanelStrategy), typeof(StrategyBasedPanel), new PropertyMetadata(null, StrategyChanged));

        public IPanelStrategy Strategy {
            get { return (IPanelStrategy)GetValue(StrategyProperty); }
            set { SetValue(StrategyProperty, value); }
        }

        /// <summary>
        /// Holds the disposable returned by the current strategy's Attach; replacing it disposes
        /// the one from the previous strategy.
        /// </summary>
        private readonly SerialDisposable _attachment = new SerialDisposable();

        protected override Size MeasureOverride(Size availableSize) {
            return GenericMeasureOverride(availableSize);
        }

        protected override Size ArrangeOverride(Size finalSize) {
            return GenericArrangeOverride(finalSize);
        }

        /// <summary>
        /// This and the two helpers below forward to the element, so strategies can measure and
        /// arrange children through the panel.
        /// </summary>
        public Size GetDesiredSize(UIElement element) {
            return element.DesiredSize;
        }

        public void MeasureChild(UIElement element, Size availableSize) {
            element.Measure(availableSize);
        }

        public void ArrangeChild(UIElement element, Rect finalRect) {
            element.Arrange(finalRect);
        }

        public StrategyBasedPanel() {
        }

        private static void StrategyChanged(DependencyObject snd, DependencyPropertyChangedEventArgs evt) {
            var @this = snd as StrategyBasedPanel;
            if (@this == null) {
                return;
            }
            @this.AttachNewStrategy(evt.NewValue as IPanelStrategy);
        }

        /// <summary>
        /// A null strategy still clears the old attachment and triggers a remeasure.
        /// </summary>
        private void AttachNewStrategy(IPanelStrategy strategy) {
            IDisposable attachment = null;
            if (strategy != null) {
                attachment = strategy.Attach(this);
            }
            _attachment.Disposable = attachment;
            InvalidateMeasure();
        }

        protected static void LayoutChanged(DependencyObject snd, DependencyPropertyChangedEventArgs evt) {
            var @this = snd as StrategyBasedPanel;
            if (@this == null) {
                return;
            }
            @this.InvalidateMeasure();
        }

        private Size GenericMeasureOverride(Size availableSize) {
            // A collapsed panel, a zero offered width or an empty child list skips the strategy
            // and reports zero size; children are copied to an array so the strategy works on a
            // fixed list.
            if (Strategy == null || Math.Abs(availableSize.Width - 0) < double.Epsilon || Visibility == Visibility.Collapsed || Children.Count == 0) {
                return ZeroSize;
            }
            return Strategy.Measure(this, Children.ToArray(), availableSize);
        }

        private Size GenericArrangeOverride(Size finalSize) {
            if (Strategy == null || Math.Abs(finalSize.Width - 0) < double.Epsilon || Visibility == Visibility.Collapsed || Children.Count == 0) {
                return ZeroSize;
            }
            return Strategy.Arrange(this, Children.ToArray(), finalSize);
        }
    }
}
