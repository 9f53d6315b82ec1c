// Part of the stand-in for the Windows Runtime.
using System;
using System.Threading;

namespace Windows.ApplicationModel
{
	/// <summary>A suspension in progress: the host waits until every deferral taken is completed (or the deadline).</summary>
	public sealed class SuspendingOperation
	{
		private int _pending;
		private readonly ManualResetEventSlim _done = new ManualResetEventSlim(true);

		internal SuspendingOperation(DateTimeOffset deadline)
		{
			Deadline = deadline;
		}

		public DateTimeOffset Deadline { get; }

		public SuspendingDeferral GetDeferral()
		{
			if (Interlocked.Increment(ref _pending) == 1) _done.Reset();
			return new SuspendingDeferral(this);
		}

		internal void Complete()
		{
			if (Interlocked.Decrement(ref _pending) == 0) _done.Set();
		}

		internal bool WaitForDeferrals(TimeSpan timeout) => _done.Wait(timeout);
	}
}
