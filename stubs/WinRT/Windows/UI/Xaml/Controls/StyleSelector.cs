// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Controls
{
	public class StyleSelector
	{
		public StyleSelector()
		{
		}

		public Style SelectStyle(object item, DependencyObject container) => SelectStyleCore(item, container);

		protected virtual Style SelectStyleCore(object item, DependencyObject container) => null;
	}
}
