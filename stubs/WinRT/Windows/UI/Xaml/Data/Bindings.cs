// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Windows.UI.Xaml.Data
{
	/// <summary>Where the live bindings of each object are kept.</summary>
	internal static class Bindings
	{
		private static readonly ConditionalWeakTable<DependencyObject, Dictionary<DependencyProperty, BindingExpression>> _table = new ConditionalWeakTable<DependencyObject, Dictionary<DependencyProperty, BindingExpression>>();

		public static void Store(DependencyObject target, DependencyProperty dp, BindingExpression expression)
		{
			if (target is FrameworkElement fe)
			{
				fe.StoreBinding(dp, expression);
				return;
			}
			var map = _table.GetOrCreateValue(target);
			if (map.TryGetValue(dp, out var old)) old.Detach();
			if (expression == null) map.Remove(dp);
			else map[dp] = expression;
		}
	}
}
