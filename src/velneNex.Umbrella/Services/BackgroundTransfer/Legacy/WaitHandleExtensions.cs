/*
 * Wraps a blocking WaitHandle wait as a Task<bool> that is true when signalled, false on timeout
 * and canceled when the token fires.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
	internal static class WaitHandleExtensions
	{
		internal static Task<bool> WaitOneAsync(this WaitHandle handle, TimeSpan timeout, CancellationToken ct)
		{
			if (handle.WaitOne(0))
				return Task.FromResult<bool>(true);
			// A zero timeout only polls, so after the failed check above the answer is already
			// false.
			if (timeout == TimeSpan.Zero)
				return Task.FromResult<bool>(false);
			if (ct.IsCancellationRequested)
			{
				var c = new TaskCompletionSource<bool>();
				c.SetCanceled();
				return c.Task;
			}
			var tcs = new TaskCompletionSource<bool>();
			Task.Factory.StartNew(() =>
			{
				try
				{
					// WaitAny reports the lowest signalled index, so a handle signalled together
					// with cancellation yields true; a timeout gives WaitTimeout and so false.
					int index = WaitHandle.WaitAny(new[] { handle, ct.WaitHandle }, timeout);
					if (index == 1)
						tcs.SetCanceled();
					else
						tcs.SetResult(index == 0);
				}
				catch (Exception ex)
				{
					tcs.SetException(ex);
				}
				return;
			}, CancellationToken.None, TaskCreationOptions.LongRunning, TaskScheduler.Default);

			return tcs.Task;
		}
	}
}
