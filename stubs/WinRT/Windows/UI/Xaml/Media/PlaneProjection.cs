// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media
{
	/// <summary>
	/// This stub has no CenterOfRotationZ, GlobalOffset or LocalOffset properties, which the
	/// Windows Runtime class has.
	/// </summary>
	public sealed class PlaneProjection : Projection
	{
		public static DependencyProperty RotationXProperty { get; } = DependencyProperty.Register("RotationX", typeof(double), typeof(PlaneProjection), new PropertyMetadata(0.0));
		public static DependencyProperty RotationYProperty { get; } = DependencyProperty.Register("RotationY", typeof(double), typeof(PlaneProjection), new PropertyMetadata(0.0));
		public static DependencyProperty RotationZProperty { get; } = DependencyProperty.Register("RotationZ", typeof(double), typeof(PlaneProjection), new PropertyMetadata(0.0));
		public static DependencyProperty CenterOfRotationXProperty { get; } = DependencyProperty.Register("CenterOfRotationX", typeof(double), typeof(PlaneProjection), new PropertyMetadata(0.5));
		public static DependencyProperty CenterOfRotationYProperty { get; } = DependencyProperty.Register("CenterOfRotationY", typeof(double), typeof(PlaneProjection), new PropertyMetadata(0.5));

		public double RotationX { get => (double)GetValue(RotationXProperty); set => SetValue(RotationXProperty, value); }
		public double RotationY { get => (double)GetValue(RotationYProperty); set => SetValue(RotationYProperty, value); }
		public double RotationZ { get => (double)GetValue(RotationZProperty); set => SetValue(RotationZProperty, value); }
		public double CenterOfRotationX { get => (double)GetValue(CenterOfRotationXProperty); set => SetValue(CenterOfRotationXProperty, value); }
		public double CenterOfRotationY { get => (double)GetValue(CenterOfRotationYProperty); set => SetValue(CenterOfRotationYProperty, value); }
	}
}
