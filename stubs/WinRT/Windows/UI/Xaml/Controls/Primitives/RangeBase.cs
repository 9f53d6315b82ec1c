// Part of the stand-in for the Windows Runtime.
using System;
using System.Linq;

namespace Windows.UI.Xaml.Controls.Primitives
{
	public class RangeBase : Control
	{
		protected RangeBase()
		{
		}

		public static DependencyProperty MinimumProperty { get; } = DependencyProperty.Register("Minimum", typeof(double), typeof(RangeBase), new PropertyMetadata(0.0, OnRangeChanged));
		public static DependencyProperty MaximumProperty { get; } = DependencyProperty.Register("Maximum", typeof(double), typeof(RangeBase), new PropertyMetadata(1.0, OnRangeChanged));
		public static DependencyProperty ValueProperty { get; } = DependencyProperty.Register("Value", typeof(double), typeof(RangeBase), new PropertyMetadata(0.0, OnValuePropertyChanged));
		public static DependencyProperty SmallChangeProperty { get; } = DependencyProperty.Register("SmallChange", typeof(double), typeof(RangeBase), new PropertyMetadata(0.1));
		public static DependencyProperty LargeChangeProperty { get; } = DependencyProperty.Register("LargeChange", typeof(double), typeof(RangeBase), new PropertyMetadata(1.0));

		public double Minimum { get => (double)GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
		public double Maximum { get => (double)GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }
		public double Value { get => (double)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
		public double SmallChange { get => (double)GetValue(SmallChangeProperty); set => SetValue(SmallChangeProperty, value); }
		public double LargeChange { get => (double)GetValue(LargeChangeProperty); set => SetValue(LargeChangeProperty, value); }

		public event RangeBaseValueChangedEventHandler ValueChanged;

		protected virtual void OnValueChanged(double oldValue, double newValue)
		{
			ValueChanged?.Invoke(this, new RangeBaseValueChangedEventArgs(oldValue, newValue) { OriginalSource = this });
		}

		private static void OnValuePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var range = (RangeBase)d;
			var value = (double)e.NewValue;
			var clamped = Math.Max(range.Minimum, Math.Min(range.Maximum, value));
			if (clamped != value)
			{
				range.Value = clamped;
				return;
			}
			range.OnValueChanged((double)e.OldValue, value);
		}

		private static void OnRangeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			var range = (RangeBase)d;
			if (range.Maximum < range.Minimum) range.Maximum = range.Minimum;
			var clamped = Math.Max(range.Minimum, Math.Min(range.Maximum, range.Value));
			if (clamped != range.Value) range.Value = clamped;
		}
	}
}
