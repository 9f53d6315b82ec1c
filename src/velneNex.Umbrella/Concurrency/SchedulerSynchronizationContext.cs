using System;
using System.Reactive.Disposables;
using System.Threading;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// The synchronization context of the threads of a <see cref="PriorityEventLoopSchedulerBeta"/>:
	/// continuations posted from work running on the loop (for example after an await) are queued
	/// back on the same loop.
	/// </summary>
	public class SchedulerSynchronizationContext : SynchronizationContext
	{
		private readonly PriorityEventLoopSchedulerBeta _scheduler;

		public SchedulerSynchronizationContext(PriorityEventLoopSchedulerBeta scheduler)
		{
			if (scheduler == null)
			{
				throw new ArgumentNullException(nameof(scheduler));
			}

			_scheduler = scheduler;
		}

		public override void Post(SendOrPostCallback d, object state)
		{
			_scheduler.Schedule(state, (_, s) =>
			{
				d(s);
				return Disposable.Empty;
			});
		}

		public override void Send(SendOrPostCallback d, object state)
		{
			// Already on the loop: run inline, since waiting for the loop would dead-lock it.
			if (Current == this)
			{
				d(state);
				return;
			}

			Exception error = null;
			using (var done = new ManualResetEventSlim())
			{
				_scheduler.Schedule(state, (_, s) =>
				{
					try
					{
						d(s);
					}
					catch (Exception e)
					{
						error = e;
					}
					finally
					{
						done.Set();
					}
					return Disposable.Empty;
				});

				done.Wait();
			}

			if (error != null)
			{
				throw new InvalidOperationException("The operation sent to the scheduler failed.", error);
			}
		}

		public override SynchronizationContext CreateCopy()
		{
			return new SchedulerSynchronizationContext(_scheduler);
		}
	}
}
