// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Data
{
	public static class BindingOperations
	{
		/// <summary>Binds <paramref name="dp"/> of <paramref name="target"/>; a binding set before on it is replaced.</summary>
		public static void SetBinding(DependencyObject target, DependencyProperty dp, BindingBase binding)
		{
			if (target == null) throw new ArgumentNullException(nameof(target));
			if (dp == null) throw new ArgumentNullException(nameof(dp));
			BindingExpression expression = null;
			if (binding is Binding b) expression = new BindingExpression(target, dp, b);
			Bindings.Store(target, dp, expression);
			expression?.Attach();
		}
	}
}
