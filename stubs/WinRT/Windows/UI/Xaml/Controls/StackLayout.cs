// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>Measures and arranges children one after the other along an orientation.</summary>
	internal static class StackLayout
	{
		public static Size Measure(IEnumerable<UIElement> children, Orientation orientation, Size availableSize)
		{
			double along = 0, across = 0;
			var horizontal = orientation == Orientation.Horizontal;
			var childAvailable = horizontal ? new Size(double.PositiveInfinity, availableSize.Height) : new Size(availableSize.Width, double.PositiveInfinity);
			foreach (var child in children)
			{
				child.Measure(childAvailable);
				along += horizontal ? child.DesiredSize.Width : child.DesiredSize.Height;
				across = Math.Max(across, horizontal ? child.DesiredSize.Height : child.DesiredSize.Width);
			}
			return horizontal ? new Size(along, across) : new Size(across, along);
		}

		public static Size Arrange(IEnumerable<UIElement> children, Orientation orientation, Size finalSize)
		{
			double offset = 0;
			foreach (var child in children)
			{
				if (orientation == Orientation.Horizontal)
				{
					child.Arrange(new Rect(offset, 0, child.DesiredSize.Width, finalSize.Height));
					offset += child.DesiredSize.Width;
				}
				else
				{
					child.Arrange(new Rect(0, offset, finalSize.Width, child.DesiredSize.Height));
					offset += child.DesiredSize.Height;
				}
			}
			return finalSize;
		}
	}
}
