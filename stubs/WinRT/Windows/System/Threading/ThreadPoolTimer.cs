// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Windows.System.Threading
{
	/// <summary>A one-shot timer that calls its handler on a thread-pool thread after a delay, unless cancelled.</summary>
	public sealed class ThreadPoolTimer
	{
		/// <summary>The timers not yet fired or cancelled, held so that they are not collected before they fire.</summary>
		private static readonly HashSet<ThreadPoolTimer> Pending = new HashSet<ThreadPoolTimer>();

		private readonly Timer _timer;
		private int _cancelled;

		private ThreadPoolTimer(TimerElapsedHandler handler, TimeSpan delay)
		{
			Delay = delay;
			_timer = new Timer(_ =>
			{
				lock (Pending) Pending.Remove(this);
				if (Volatile.Read(ref _cancelled) == 0) handler(this);
			});
			lock (Pending) Pending.Add(this);
			_timer.Change(delay < TimeSpan.Zero ? TimeSpan.Zero : delay, Timeout.InfiniteTimeSpan);
		}

		public TimeSpan Delay { get; }

		public static ThreadPoolTimer CreateTimer(TimerElapsedHandler handler, TimeSpan delay)
		{
			if (handler == null) throw new ArgumentNullException(nameof(handler));
			return new ThreadPoolTimer(handler, delay);
		}

		public void Cancel()
		{
			Interlocked.Exchange(ref _cancelled, 1);
			lock (Pending) Pending.Remove(this);
			_timer.Dispose();
		}
	}
}
