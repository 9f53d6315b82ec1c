// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;
using Windows.UI.Xaml.Controls.Primitives;

namespace Windows.UI.Xaml.Controls
{
	/// <summary>Stacks its children one after the other.</summary>
	public sealed class VirtualizingStackPanel : OrientedVirtualizingPanel
	{
		public VirtualizingStackPanel()
		{
		}

		public static DependencyProperty OrientationProperty { get; } = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(VirtualizingStackPanel), new PropertyMetadata(Orientation.Vertical));

		public Orientation Orientation { get => (Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }

		/// <summary>
		/// Measures every child; the Windows Runtime panel realizes only items near view.
		/// </summary>
		protected override Size MeasureOverride(Size availableSize) => StackLayout.Measure(Children, Orientation, availableSize);

		protected override Size ArrangeOverride(Size finalSize) => StackLayout.Arrange(Children, Orientation, finalSize);
	}
}
