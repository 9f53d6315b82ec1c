// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using Windows.Foundation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>Equal cells filled along the orientation's cross direction first (Horizontal: left to right, then wrap).</summary>
	internal static class WrapLayout
	{
		public static Size Measure(IList<UIElement> children, Orientation orientation, double itemWidth, double itemHeight, int max, Size available)
		{
			// The cell size here is the largest desired size over all children. The Windows
			// Runtime WrapGrid instead sizes cells from the first item when ItemWidth or
			// ItemHeight is unset.
			var cell = CellSize(children, itemWidth, itemHeight, available);
			var perLine = PerLine(orientation, cell, max, available);
			var lines = children.Count == 0 ? 0 : (children.Count + perLine - 1) / perLine;
			return orientation == Orientation.Horizontal
				? new Size(Math.Min(children.Count, perLine) * cell.Width, lines * cell.Height)
				: new Size(lines * cell.Width, Math.Min(children.Count, perLine) * cell.Height);
		}

		public static Size Arrange(IList<UIElement> children, Orientation orientation, double itemWidth, double itemHeight, int max, Size finalSize)
		{
			var cell = CellSize(children, itemWidth, itemHeight, finalSize, false);
			var perLine = PerLine(orientation, cell, max, finalSize);
			for (var i = 0; i < children.Count; i++)
			{
				var line = i / perLine;
				var pos = i % perLine;
				var x = orientation == Orientation.Horizontal ? pos * cell.Width : line * cell.Width;
				var y = orientation == Orientation.Horizontal ? line * cell.Height : pos * cell.Height;
				children[i].Arrange(new Rect(x, y, cell.Width, cell.Height));
			}
			return finalSize;
		}

		private static Size CellSize(IList<UIElement> children, double itemWidth, double itemHeight, Size available, bool measure = true)
		{
			double width = 0, height = 0;
			foreach (var child in children)
			{
				if (measure) child.Measure(new Size(double.IsNaN(itemWidth) ? available.Width : itemWidth, double.IsNaN(itemHeight) ? available.Height : itemHeight));
				width = Math.Max(width, child.DesiredSize.Width);
				height = Math.Max(height, child.DesiredSize.Height);
			}
			return new Size(double.IsNaN(itemWidth) ? width : itemWidth, double.IsNaN(itemHeight) ? height : itemHeight);
		}

		private static int PerLine(Orientation orientation, Size cell, int max, Size available)
		{
			var room = orientation == Orientation.Horizontal ? available.Width : available.Height;
			var size = orientation == Orientation.Horizontal ? cell.Width : cell.Height;
			var count = size <= 0 || double.IsInfinity(room) ? int.MaxValue : Math.Max(1, (int)(room / size));
			if (max > 0) count = Math.Min(count, max);
			return Math.Max(1, count);
		}
	}
}
