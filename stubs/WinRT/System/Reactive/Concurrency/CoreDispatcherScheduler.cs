// Part of the stand-in for the Windows Runtime.
using System;
using System.Reactive.Disposables;
using System.Threading;
using Windows.UI.Core;
using Windows.UI.Xaml;

namespace System.Reactive.Concurrency
{
	/// <summary>
	/// Reactive Extensions' scheduler for a <see cref="CoreDispatcher"/>: work runs on the dispatcher's UI thread
	/// at the scheduler's priority; timed work waits on a timer, then goes through the dispatcher.
	/// </summary>
	public sealed class CoreDispatcherScheduler : LocalScheduler, ISchedulerPeriodic
	{
		public CoreDispatcherScheduler(CoreDispatcher dispatcher)
			: this(dispatcher, CoreDispatcherPriority.Normal)
		{
		}

		public CoreDispatcherScheduler(CoreDispatcher dispatcher, CoreDispatcherPriority priority)
		{
			Dispatcher = dispatcher ?? throw new ArgumentNullException(nameof(dispatcher));
			Priority = priority;
		}

		/// <summary>A scheduler for the calling UI thread's dispatcher (the app window's when called elsewhere).</summary>
		public static CoreDispatcherScheduler Current
		{
			get
			{
				// Reactive Extensions throws when the calling thread has no core window, but this
				// falls back to the dispatcher of Window.Main.
				var window = CoreWindow.GetForCurrentThread();
				return new CoreDispatcherScheduler(window != null ? window.Dispatcher : Window.Main.Dispatcher);
			}
		}

		public CoreDispatcher Dispatcher { get; }

		public CoreDispatcherPriority Priority { get; }

		public override IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
		{
			if (action == null) throw new ArgumentNullException(nameof(action));
			var d = new SingleAssignmentDisposable();
			var run = Dispatcher.RunAsync(Priority, () =>
			{
				if (!d.IsDisposed) d.Disposable = action(this, state);
			});
			return new CompositeDisposable(d, Disposable.Create(run.Cancel));
		}

		public override IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			if (action == null) throw new ArgumentNullException(nameof(action));
			var dt = Scheduler.Normalize(dueTime);
			if (dt.Ticks == 0) return Schedule(state, action);

			var d = new MultipleAssignmentDisposable();
			// Reactive Extensions waits on a DispatcherTimer on the UI thread, but here a
			// thread-pool timer waits and then hands the work to the dispatcher.
			var timer = new Timer(_ =>
			{
				if (!d.IsDisposed) d.Disposable = Schedule(state, action);
			}, null, dt, Timeout.InfiniteTimeSpan);
			d.Disposable = timer;
			return d;
		}

		public IDisposable SchedulePeriodic<TState>(TState state, TimeSpan period, Func<TState, TState> action)
		{
			if (period < TimeSpan.Zero) throw new ArgumentOutOfRangeException(nameof(period));
			if (action == null) throw new ArgumentNullException(nameof(action));

			var gate = new object();
			var current = state;
			var disposed = false;
			var timer = new Timer(_ =>
			{
				Dispatcher.Post(Priority, () =>
				{
					lock (gate)
					{
						if (disposed) return;
					}
					current = action(current);
				});
			}, null, period, period == TimeSpan.Zero ? TimeSpan.FromMilliseconds(1) : period);
			return Disposable.Create(() =>
			{
				lock (gate) disposed = true;
				timer.Dispose();
			});
		}
	}
}
