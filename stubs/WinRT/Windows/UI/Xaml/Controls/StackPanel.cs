// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Controls
{
	public sealed class StackPanel : Panel
	{
		public StackPanel()
		{
		}

		public static DependencyProperty OrientationProperty { get; } = DependencyProperty.Register("Orientation", typeof(Orientation), typeof(StackPanel), new PropertyMetadata(Orientation.Vertical));

		public Orientation Orientation { get => (Orientation)GetValue(OrientationProperty); set => SetValue(OrientationProperty, value); }

		protected override Size MeasureOverride(Size availableSize) => StackLayout.Measure(Children, Orientation, availableSize);

		protected override Size ArrangeOverride(Size finalSize) => StackLayout.Arrange(Children, Orientation, finalSize);
	}
}
