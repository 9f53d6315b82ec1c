// Part of the stand-in for the Windows Runtime.
using System;
using Windows.UI.Xaml.Media;

namespace Windows.UI.Xaml.Shapes
{
	public class Shape : FrameworkElement
	{
		protected Shape()
		{
		}

		/// <summary>
		/// Stretch, StrokeDashArray and other Windows Runtime Shape properties are absent here.
		/// </summary>
		public static DependencyProperty FillProperty { get; } = DependencyProperty.Register("Fill", typeof(Brush), typeof(Shape), new PropertyMetadata(null));
		public static DependencyProperty StrokeProperty { get; } = DependencyProperty.Register("Stroke", typeof(Brush), typeof(Shape), new PropertyMetadata(null));
		public static DependencyProperty StrokeThicknessProperty { get; } = DependencyProperty.Register("StrokeThickness", typeof(double), typeof(Shape), new PropertyMetadata(1.0));

		public Brush Fill { get => (Brush)GetValue(FillProperty); set => SetValue(FillProperty, value); }
		public Brush Stroke { get => (Brush)GetValue(StrokeProperty); set => SetValue(StrokeProperty, value); }
		public double StrokeThickness { get => (double)GetValue(StrokeThicknessProperty); set => SetValue(StrokeThicknessProperty, value); }
	}
}
