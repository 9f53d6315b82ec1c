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
	}
}
