/*
 * Pushes a binding's current target value back to its source, but only for bindings using the
 * Explicit update trigger; properties without bindings are ignored.
 */
using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace ApplicationFramework.Extensions
{
	public static class FrameworkElementExtensions
	{
		public static void ManuallyUpdateExplicitSourceBinding(this FrameworkElement element, DependencyProperty property)
		{
			var bindingExpression = element.GetBindingExpression(property);
			if (bindingExpression != null && bindingExpression.ParentBinding.UpdateSourceTrigger == UpdateSourceTrigger.Explicit)
			{
				bindingExpression.UpdateSource();
			}
		}
	}
}
