using System;
using System.Collections.Generic;
using Windows.Foundation;
using Windows.UI;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml.Media;

namespace velneNex.Umbrella.Views.Panels
{
    /// <summary>
    /// Pluggable measure and arrange logic for a strategy-based panel.
    /// </summary>
    public interface IPanelStrategy
    {
        /// <summary>
        /// Called during OnAttached event of the parent panel.
        /// </summary>
        /// <param name="panel">The parent panel.</param>
		/// <returns>A disposable that will be called when the parent panel is detached.</returns>
		IDisposable Attach(StrategyBasedPanel panel);

        /// <summary>
        /// Iteration of the measure method.
        /// </summary>
        /// <param name="parent">The parent panel.</param>
        /// <param name="children">The logical children to layout.</param>
        /// <param name="availableSize">The total size available to all child elements.</param>
        /// <returns>The desired Size that the parent element determines it needs during layout, based on its calculations of child element sizes.</returns>
        Size Measure(StrategyBasedPanel parent, IEnumerable<UIElement> children, Size availableSize);
        
        /// <summary>
        /// Iteration of the arrange method.
        /// </summary>
        /// <param name="parent">The parent panel.</param>
        /// <param name="children">The logical children to layout.</param>
        /// <param name="finalSize">The total size available to all child elements.</param>
        /// <returns>The actual size used by the parent element.</returns>
        Size Arrange(StrategyBasedPanel parent, IEnumerable<UIElement> children, Size finalSize);
    }
}
