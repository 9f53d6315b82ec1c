// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Media
{
	public sealed class ScaleTransform : Transform
	{
		public static DependencyProperty ScaleXProperty { get; } = DependencyProperty.Register("ScaleX", typeof(double), typeof(ScaleTransform), new PropertyMetadata(1.0));
		public static DependencyProperty ScaleYProperty { get; } = DependencyProperty.Register("ScaleY", typeof(double), typeof(ScaleTransform), new PropertyMetadata(1.0));
		public static DependencyProperty CenterXProperty { get; } = DependencyProperty.Register("CenterX", typeof(double), typeof(ScaleTransform), new PropertyMetadata(0.0));
		public static DependencyProperty CenterYProperty { get; } = DependencyProperty.Register("CenterY", typeof(double), typeof(ScaleTransform), new PropertyMetadata(0.0));

		public double ScaleX { get => (double)GetValue(ScaleXProperty); set => SetValue(ScaleXProperty, value); }
		public double ScaleY { get => (double)GetValue(ScaleYProperty); set => SetValue(ScaleYProperty, value); }
		public double CenterX { get => (double)GetValue(CenterXProperty); set => SetValue(CenterXProperty, value); }
		public double CenterY { get => (double)GetValue(CenterYProperty); set => SetValue(CenterYProperty, value); }

		protected override bool TryTransformCore(Point inPoint, out Point outPoint)
		{
			outPoint = new Point(CenterX + (inPoint.X - CenterX) * ScaleX, CenterY + (inPoint.Y - CenterY) * ScaleY);
			return true;
		}
	}
}
