// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.UI.Xaml.Media.Animation
{
	/// <summary>A span of time an animation runs: BeginTime, then Duration (an animation's default is one second).</summary>
	public class Timeline : DependencyObject
	{
		internal Timeline()
		{
		}

		public static DependencyProperty DurationProperty { get; } = DependencyProperty.Register("Duration", typeof(Duration), typeof(Timeline), new PropertyMetadata(Duration.Automatic));
		public static DependencyProperty BeginTimeProperty { get; } = DependencyProperty.Register("BeginTime", typeof(TimeSpan?), typeof(Timeline), new PropertyMetadata(TimeSpan.Zero));
		public static DependencyProperty AutoReverseProperty { get; } = DependencyProperty.Register("AutoReverse", typeof(bool), typeof(Timeline), new PropertyMetadata(false));
		public static DependencyProperty FillBehaviorProperty { get; } = DependencyProperty.Register("FillBehavior", typeof(FillBehavior), typeof(Timeline), new PropertyMetadata(FillBehavior.HoldEnd));
		public static DependencyProperty SpeedRatioProperty { get; } = DependencyProperty.Register("SpeedRatio", typeof(double), typeof(Timeline), new PropertyMetadata(1.0));

		public Duration Duration { get => (Duration)GetValue(DurationProperty); set => SetValue(DurationProperty, value); }
		public TimeSpan? BeginTime { get => (TimeSpan?)GetValue(BeginTimeProperty); set => SetValue(BeginTimeProperty, value); }
		public bool AutoReverse { get => (bool)GetValue(AutoReverseProperty); set => SetValue(AutoReverseProperty, value); }
		public FillBehavior FillBehavior { get => (FillBehavior)GetValue(FillBehaviorProperty); set => SetValue(FillBehaviorProperty, value); }
		public double SpeedRatio { get => (double)GetValue(SpeedRatioProperty); set => SetValue(SpeedRatioProperty, value); }

		public event EventHandler<object> Completed;

		internal void RaiseCompleted() => Completed?.Invoke(this, null);

		/// <summary>How long the timeline runs, start delay included.</summary>
		internal virtual TimeSpan TotalTime
		{
			get
			{
				var duration = Duration.HasTimeSpan ? Duration.TimeSpan : NaturalDuration;
				if (AutoReverse) duration = duration + duration;
				var speed = SpeedRatio > 0 ? SpeedRatio : 1;
				return (BeginTime ?? TimeSpan.Zero) + TimeSpan.FromTicks((long)(duration.Ticks / speed));
			}
		}

		internal virtual TimeSpan NaturalDuration => TimeSpan.FromSeconds(1);

		/// <summary>Puts the end value of the animation on its target (AutoReverse ends on the start value).</summary>
		internal virtual void ApplyEnd(DependencyObject target, string path)
		{
		}
	}
}
