/*
 * A pluggable layout for a StrategyBasedPanel. It is attached to and detached from the panel,
 * measures and arranges the panel's children, and may supply a template override.
 */
namespace velneNex.Umbrella.Views.Controls.MultiStrategy.Panels.Strategies
{
	using System.Collections.Generic;
	using Windows.Foundation;
	using Windows.UI.Xaml;
	using velneNex.Umbrella.Views.Panels;

	public interface IPanelStrategy
	{
		void OnAttached(StrategyBasedPanel panel);

		void OnDetached();

		Size Measure(ICollection<UIElement> children, Size availableSize);

		Size Arrange(ICollection<UIElement> children, Size finalSize);

		DataTemplate TemplateOverride { get; }
	}
}
