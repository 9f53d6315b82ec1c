/*
 * Base for panel layout strategies. Subclasses supply Measure and Arrange, and Attach records the
 * StrategyBasedPanel being served so that later property changes can ask that panel to lay out
 * again.
 */
using System;
using Windows.Foundation;
using Windows.UI.Xaml;
using System.Reactive.Disposables;

namespace velneNex.Umbrella.Views.Panels.Strategies
{
    public abstract class LayoutStrategyBase : DependencyObject, IPanelStrategy
    {
		public static readonly Size ZeroSize = new Size(0, 0);

		public static readonly Rect ZeroRect = new Rect(0, 0, 0, 0);

		public abstract Size Measure(StrategyBasedPanel parent, System.Collections.Generic.IEnumerable<UIElement> children, Size availableSize);

        public abstract Size Arrange(StrategyBasedPanel parent, System.Collections.Generic.IEnumerable<UIElement> children, Size finalSize);

        protected StrategyBasedPanel AssociatedPanel { get; private set; }

        /// <summary>
        /// Disposing the returned handle clears AssociatedPanel, after which LayoutChanged no
        /// longer invalidates that panel.
        /// </summary>
        public IDisposable Attach(StrategyBasedPanel panel)
        {
            AssociatedPanel = panel;
            return Disposable.Create(() =>
            {
                AssociatedPanel = null;
            });
        }

        /// <summary>
        /// Property-changed callback for subclass dependency properties. It remeasures only while
        /// the strategy is attached and is still that panel's current Strategy.
        /// </summary>
        protected static void LayoutChanged(DependencyObject snd, DependencyPropertyChangedEventArgs evt)
        {
            var strategy = snd as LayoutStrategyBase;
            if (strategy != null && strategy.AssociatedPanel != null && strategy.AssociatedPanel.Strategy == snd)
            {
                strategy.AssociatedPanel.InvalidateMeasure();
            }
        }
    }
}
