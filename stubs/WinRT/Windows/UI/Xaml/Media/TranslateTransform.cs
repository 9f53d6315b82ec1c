// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Media
{
	public sealed class TranslateTransform : Transform
	{
		public static DependencyProperty XProperty { get; } = DependencyProperty.Register("X", typeof(double), typeof(TranslateTransform), new PropertyMetadata(0.0));
		public static DependencyProperty YProperty { get; } = DependencyProperty.Register("Y", typeof(double), typeof(TranslateTransform), new PropertyMetadata(0.0));

		public double X { get => (double)GetValue(XProperty); set => SetValue(XProperty, value); }
		public double Y { get => (double)GetValue(YProperty); set => SetValue(YProperty, value); }

		protected override bool TryTransformCore(Point inPoint, out Point outPoint)
		{
			outPoint = new Point(inPoint.X + X, inPoint.Y + Y);
			return true;
		}
	}
}
