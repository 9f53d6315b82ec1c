// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>Places children in rows (or columns) of equal cells, wrapping at the edge.</summary>
	public sealed class WrapGrid : OrientedVirtualizingPanel
	{
		public WrapGrid()
		{
		}

		public double ItemWidth { get; set; } = double.NaN;

		public double ItemHeight { get; set; } = double.NaN;

		public Orientation Orientation { get; set; } = Orientation.Vertical;

		public int MaximumRowsOrColumns { get; set; } = -1;

		protected override Size MeasureOverride(Size availableSize) => WrapLayout.Measure(Children, Orientation, ItemWidth, ItemHeight, MaximumRowsOrColumns, availableSize);

		protected override Size ArrangeOverride(Size finalSize) => WrapLayout.Arrange(Children, Orientation, ItemWidth, ItemHeight, MaximumRowsOrColumns, finalSize);
	}
}
