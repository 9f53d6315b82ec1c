// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Animation
{
	public sealed class DoubleAnimation : Timeline
	{
		public DoubleAnimation()
		{
		}

		public static DependencyProperty FromProperty { get; } = DependencyProperty.Register("From", typeof(double?), typeof(DoubleAnimation), new PropertyMetadata(null));
		public static DependencyProperty ToProperty { get; } = DependencyProperty.Register("To", typeof(double?), typeof(DoubleAnimation), new PropertyMetadata(null));
		public static DependencyProperty ByProperty { get; } = DependencyProperty.Register("By", typeof(double?), typeof(DoubleAnimation), new PropertyMetadata(null));
		public static DependencyProperty EasingFunctionProperty { get; } = DependencyProperty.Register("EasingFunction", typeof(EasingFunctionBase), typeof(DoubleAnimation), new PropertyMetadata(null));
		public static DependencyProperty EnableDependentAnimationProperty { get; } = DependencyProperty.Register("EnableDependentAnimation", typeof(bool), typeof(DoubleAnimation), new PropertyMetadata(false));

		public double? From { get => (double?)GetValue(FromProperty); set => SetValue(FromProperty, value); }
		public double? To { get => (double?)GetValue(ToProperty); set => SetValue(ToProperty, value); }
		public double? By { get => (double?)GetValue(ByProperty); set => SetValue(ByProperty, value); }
		public EasingFunctionBase EasingFunction { get => (EasingFunctionBase)GetValue(EasingFunctionProperty); set => SetValue(EasingFunctionProperty, value); }
		public bool EnableDependentAnimation { get => (bool)GetValue(EnableDependentAnimationProperty); set => SetValue(EnableDependentAnimationProperty, value); }

		/// <summary>
		/// The end value is set at once, with no steps between for EasingFunction to shape, and
		/// EnableDependentAnimation is not read, though WinRT runs a dependent animation only when
		/// it is true.
		/// </summary>
		internal override void ApplyEnd(DependencyObject target, string path)
		{
			if (!PropertyPathWalker.TryResolve(target, path, out var owner, out var dp)) return;
			var current = owner.GetValue(dp) is double d ? d : 0;
			var start = From ?? current;
			var end = To ?? (By.HasValue ? start + By.Value : current);
			owner.SetValue(dp, AutoReverse ? start : end);
		}
	}
}
