// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Media
{
	public sealed class RectangleGeometry : Geometry
	{
		public static DependencyProperty RectProperty { get; } = DependencyProperty.Register("Rect", typeof(Rect), typeof(RectangleGeometry), new PropertyMetadata(new Rect()));

		public Rect Rect { get => (Rect)GetValue(RectProperty); set => SetValue(RectProperty, value); }
	}
}
