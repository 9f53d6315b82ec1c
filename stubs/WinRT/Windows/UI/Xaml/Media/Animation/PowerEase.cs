// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;

namespace Windows.UI.Xaml.Media.Animation
{
	public sealed class PowerEase : EasingFunctionBase
	{
		public static DependencyProperty PowerProperty { get; } = DependencyProperty.Register("Power", typeof(double), typeof(PowerEase), new PropertyMetadata(2.0));

		public double Power { get => (double)GetValue(PowerProperty); set => SetValue(PowerProperty, value); }
	}
}
