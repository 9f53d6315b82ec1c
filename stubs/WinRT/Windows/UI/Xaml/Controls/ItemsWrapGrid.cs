// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>
	/// Derives from Panel and lays out all its Children through WrapLayout, unlike the real
	/// ItemsWrapGrid, which derives from OrientedVirtualizingPanel and realizes only the items near
	/// the viewport.
	/// </summary>
	public sealed class ItemsWrapGrid : Panel
	{
		public ItemsWrapGrid()
		{
		}

		public static DependencyProperty ItemWidthProperty { get; } = DependencyProperty.Register("ItemWidth", typeof(double), typeof(ItemsWrapGrid), new PropertyMetadata(double.NaN));
		public static DependencyProperty ItemHeightProperty { get; } = DependencyProperty.Register("ItemHeight", typeof(double), typeof(ItemsWrapGrid), new PropertyMetadata(double.NaN));
		public static DependencyProperty OrientationProperty { get; } = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(ItemsWrapGrid), new PropertyMetadata(Orientation.Horizontal));
		public static DependencyProperty MaximumRowsOrColumnsProperty { get; } = DependencyProperty.Register("MaximumRowsOrColumns", typeof(int), typeof(ItemsWrapGrid), new PropertyMetadata(-1));

		public double ItemWidth { get => (double)GetValue(ItemWidthProperty); set => SetValue(ItemWidthProperty, value); }
		public double ItemHeight { get => (double)GetValue(ItemHeightProperty); set => SetValue(ItemHeightProperty, value); }
		public Orientation Orientation { get => (Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }
		public int MaximumRowsOrColumns { get => (int)GetValue(MaximumRowsOrColumnsProperty); set => SetValue(MaximumRowsOrColumnsProperty, value); }

		protected override Size MeasureOverride(Size availableSize) => WrapLayout.Measure(Children, Orientation, ItemWidth, ItemHeight, MaximumRowsOrColumns, availableSize);

		protected override Size ArrangeOverride(Size finalSize) => WrapLayout.Arrange(Children, Orientation, ItemWidth, ItemHeight, MaximumRowsOrColumns, finalSize);
	}
}
