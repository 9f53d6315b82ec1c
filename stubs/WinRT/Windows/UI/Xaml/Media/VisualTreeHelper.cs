// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Media
{
	/// <summary>Walks the element tree: the children each element shows and their parents.</summary>
	public static class VisualTreeHelper
	{
		public static int GetChildrenCount(DependencyObject reference)
			=> reference is UIElement element ? element.GetChildElements().Count() : 0;

		public static DependencyObject GetChild(DependencyObject reference, int childIndex)
		{
			if (!(reference is UIElement element)) throw new ArgumentException("Not an element of the tree.", nameof(reference));
			return element.GetChildElements().ElementAt(childIndex);
		}

		public static DependencyObject GetParent(DependencyObject reference) => (reference as UIElement)?.ParentElement;
	}
}
