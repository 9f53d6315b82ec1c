// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Animation
{
	/// <summary>Shapes the progress of an animation.</summary>
	public class EasingFunctionBase : DependencyObject
	{
		internal EasingFunctionBase()
		{
		}

		public static DependencyProperty EasingModeProperty { get; } = DependencyProperty.Register("EasingMode", typeof(EasingMode), typeof(EasingFunctionBase), new PropertyMetadata(EasingMode.EaseOut));

		public EasingMode EasingMode { get => (EasingMode)GetValue(EasingModeProperty); set => SetValue(EasingModeProperty, value); }

		public double Ease(double normalizedTime)
		{
			switch (EasingMode)
			{
				case EasingMode.EaseIn: return EaseInCore(normalizedTime);
				case EasingMode.EaseOut: return 1 - EaseInCore(1 - normalizedTime);
				default: return normalizedTime < 0.5 ? EaseInCore(normalizedTime * 2) / 2 : 1 - EaseInCore((1 - normalizedTime) * 2) / 2;
			}
		}

		internal virtual double EaseInCore(double t) => t;
	}
}
