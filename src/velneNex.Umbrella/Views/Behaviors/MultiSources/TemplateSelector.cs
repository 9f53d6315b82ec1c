/*
 * Turns a delegate into a XAML DataTemplateSelector, so a part chain's GetTemplate can choose
 * templates for an items control. Every SelectTemplateCore call goes straight to the delegate.
 */
namespace velneNex.Umbrella.Views.Behaviors.MultiSources
{
	using System;
	using Windows.UI.Xaml;
	using Windows.UI.Xaml.Controls;
	using F = global::Umbrella.FriendlyAttribute;
	using O = global::Umbrella.ObfuscationAttribute;

	internal class TemplateSelector : DataTemplateSelector
	{
		private readonly Func<object, DependencyObject, DataTemplate> _selector;

		public TemplateSelector(Func<object, DependencyObject, DataTemplate> selector)
		{
			_selector = selector;
		}

		protected override DataTemplate SelectTemplateCore(object item, DependencyObject container)
		{
			return _selector(item, container);
		}
	}
}
