// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Windows.UI.Core;
using Windows.UI.Xaml.Markup;

namespace Windows.UI.Xaml.Media.Animation
{
	/// <summary>
	/// Runs its child animations on their targets. Nothing moves on screen: Begin puts the end values on the
	/// targets and raises Completed when the longest child's time has passed (SkipToFill at once); Stop puts
	/// the values back.
	/// </summary>
	[ContentProperty(Name = "Children")]
	public sealed class Storyboard : Timeline
	{
		private static readonly DependencyProperty TargetProperty = DependencyProperty.RegisterAttached("Target", typeof(DependencyObject), typeof(Storyboard), new PropertyMetadata(null));
		public static DependencyProperty TargetPropertyProperty { get; } = DependencyProperty.RegisterAttached("TargetProperty", typeof(string), typeof(Storyboard), new PropertyMetadata(null));

		private readonly List<KeyValuePair<KeyValuePair<DependencyObject, DependencyProperty>, object>> _saved = new List<KeyValuePair<KeyValuePair<DependencyObject, DependencyProperty>, object>>();
		private Timer _timer;
		private int _run;

		public Storyboard()
		{
		}

		public TimelineCollection Children { get; } = new TimelineCollection();

		public ClockState State { get; private set; } = ClockState.Stopped;

		public static void SetTarget(Timeline timeline, DependencyObject target) => timeline.SetValue(TargetProperty, target);

		public static DependencyObject GetTarget(Timeline timeline) => (DependencyObject)timeline.GetValue(TargetProperty);

		public static void SetTargetProperty(Timeline element, string path) => element.SetValue(TargetPropertyProperty, path);

		public static string GetTargetProperty(Timeline element) => (string)element.GetValue(TargetPropertyProperty);

		internal override TimeSpan NaturalDuration => Children.Count == 0 ? TimeSpan.Zero : Children.Max(c => c.TotalTime);

		public void Begin()
		{
			Stop();
			var run = ++_run;
			State = ClockState.Active;
			foreach (var child in Children)
			{
				// Targets come only from SetTarget on the child or the storyboard; WinRT also
				// finds them by Storyboard.TargetName.
				var target = GetTarget(child) ?? GetTarget(this);
				var path = GetTargetProperty(child);
				if (PropertyPathWalker.TryResolve(target, path, out var owner, out var dp))
				{
					_saved.Add(new KeyValuePair<KeyValuePair<DependencyObject, DependencyProperty>, object>(new KeyValuePair<DependencyObject, DependencyProperty>(owner, dp), owner.ReadLocalValue(dp)));
				}
				child.ApplyEnd(target, path);
			}
			var dispatcher = Dispatcher;
			_timer = new Timer(_ => dispatcher.Post(CoreDispatcherPriority.Normal, () => Finish(run)), null, TotalTime, Timeout.InfiniteTimeSpan);
		}

		public void SkipToFill()
		{
			if (State != ClockState.Active) return;
			_timer?.Dispose();
			Finish(_run);
		}

		/// <summary>
		/// Does nothing here; WinRT halts the storyboard where it is until Resume.
		/// </summary>
		public void Pause()
		{
		}

		public void Stop()
		{
			_run++;
			_timer?.Dispose();
			_timer = null;
			for (var i = _saved.Count - 1; i >= 0; i--)
			{
				var entry = _saved[i];
				if (entry.Value == DependencyProperty.UnsetValue) entry.Key.Key.ClearValue(entry.Key.Value);
				else entry.Key.Key.SetValue(entry.Key.Value, entry.Value);
			}
			_saved.Clear();
			State = ClockState.Stopped;
		}

		private void Finish(int run)
		{
			if (run != _run || State != ClockState.Active) return;
			// Filling is set whatever FillBehavior says; in WinRT a Stop fill ends in Stopped with
			// the values put back.
			State = ClockState.Filling;
			foreach (var child in Children) child.RaiseCompleted();
			RaiseCompleted();
		}
	}
}
