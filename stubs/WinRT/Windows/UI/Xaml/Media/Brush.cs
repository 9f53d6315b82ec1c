// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media
{
	public class Brush : DependencyObject
	{
		protected Brush()
		{
		}

		public static DependencyProperty OpacityProperty { get; } = DependencyProperty.Register("Opacity", typeof(double), typeof(Brush), new PropertyMetadata(1.0));

		public double Opacity { get => (double)GetValue(OpacityProperty); set => SetValue(OpacityProperty, value); }
	}
}
