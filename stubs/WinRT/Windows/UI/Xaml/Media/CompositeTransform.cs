// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.UI.Xaml.Media
{
	public sealed class CompositeTransform : Transform
	{
		public static DependencyProperty TranslateXProperty { get; } = DependencyProperty.Register("TranslateX", typeof(double), typeof(CompositeTransform), new PropertyMetadata(0.0));
		public static DependencyProperty TranslateYProperty { get; } = DependencyProperty.Register("TranslateY", typeof(double), typeof(CompositeTransform), new PropertyMetadata(0.0));
		public static DependencyProperty ScaleXProperty { get; } = DependencyProperty.Register("ScaleX", typeof(double), typeof(CompositeTransform), new PropertyMetadata(1.0));
		public static DependencyProperty ScaleYProperty { get; } = DependencyProperty.Register("ScaleY", typeof(double), typeof(CompositeTransform), new PropertyMetadata(1.0));
		public static DependencyProperty RotationProperty { get; } = DependencyProperty.Register("Rotation", typeof(double), typeof(CompositeTransform), new PropertyMetadata(0.0));
		public static DependencyProperty CenterXProperty { get; } = DependencyProperty.Register("CenterX", typeof(double), typeof(CompositeTransform), new PropertyMetadata(0.0));
		public static DependencyProperty CenterYProperty { get; } = DependencyProperty.Register("CenterY", typeof(double), typeof(CompositeTransform), new PropertyMetadata(0.0));

		public double TranslateX { get => (double)GetValue(TranslateXProperty); set => SetValue(TranslateXProperty, value); }
		public double TranslateY { get => (double)GetValue(TranslateYProperty); set => SetValue(TranslateYProperty, value); }
		public double ScaleX { get => (double)GetValue(ScaleXProperty); set => SetValue(ScaleXProperty, value); }
		public double ScaleY { get => (double)GetValue(ScaleYProperty); set => SetValue(ScaleYProperty, value); }
		public double Rotation { get => (double)GetValue(RotationProperty); set => SetValue(RotationProperty, value); }
		public double CenterX { get => (double)GetValue(CenterXProperty); set => SetValue(CenterXProperty, value); }
		public double CenterY { get => (double)GetValue(CenterYProperty); set => SetValue(CenterYProperty, value); }

		/// <summary>
		/// Scales, then rotates, both about CenterX/CenterY, then translates: Rotation 90 with
		/// center (0,0) maps (1,0) to (0,1). The Windows Runtime class also skews between scaling
		/// and rotating, but this stub has no skew step.
		/// </summary>
		protected override bool TryTransformCore(Point inPoint, out Point outPoint)
		{
			var x = CenterX + (inPoint.X - CenterX) * ScaleX;
			var y = CenterY + (inPoint.Y - CenterY) * ScaleY;
			var angle = Rotation * Math.PI / 180;
			var rx = CenterX + (x - CenterX) * Math.Cos(angle) - (y - CenterY) * Math.Sin(angle);
			var ry = CenterY + (x - CenterX) * Math.Sin(angle) + (y - CenterY) * Math.Cos(angle);
			outPoint = new Point(rx + TranslateX, ry + TranslateY);
			return true;
		}
	}
}
