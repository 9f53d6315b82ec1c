using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;

namespace velneNex.Umbrella.Concurrency
{
	/// <summary>
	/// Batches the work scheduled on another scheduler (typically a dispatcher): work scheduled
	/// while a batch is pending joins it, and the whole batch runs in a single pass of the inner
	/// scheduler, in the order it was scheduled.
	/// </summary>
	public class BatchScheduler : IScheduler
	{
		private readonly IScheduler _inner;
		private readonly object _gate = new object();
		private List<WorkItem> _pending = new List<WorkItem>();
		private bool _isBatchScheduled;

		public BatchScheduler(IScheduler inner)
		{
			if (inner == null) throw new ArgumentNullException(nameof(inner));

			_inner = inner;
		}

		public DateTimeOffset Now => _inner.Now;

		public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
		{
			var item = new WorkItem(() => action(this, state));
			Enqueue(item);
			return item;
		}

		public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			if (dueTime <= TimeSpan.Zero)
			{
				return Schedule(state, action);
			}

			// The delay is the inner scheduler's; the work then joins the batch of that moment.
			var item = new WorkItem(() => action(this, state));
			var timer = _inner.Schedule(dueTime, () => Enqueue(item));
			return new CompositeDisposable(timer, item);
		}

		public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			return Schedule(state, dueTime - Now, action);
		}

		private void Enqueue(WorkItem item)
		{
			bool mustSchedule;
			lock (_gate)
			{
				_pending.Add(item);
				mustSchedule = !_isBatchScheduled;
				_isBatchScheduled = true;
			}

			if (mustSchedule)
			{
				_inner.Schedule(RunBatch);
			}
		}

		private void RunBatch()
		{
			List<WorkItem> batch;
			lock (_gate)
			{
				batch = _pending;
				_pending = new List<WorkItem>();
				_isBatchScheduled = false;
			}

			foreach (var item in batch)
			{
				item.Run();
			}
		}

		private sealed class WorkItem : IDisposable
		{
			private readonly Func<IDisposable> _work;
			private readonly SingleAssignmentDisposable _result = new SingleAssignmentDisposable();

			public WorkItem(Func<IDisposable> work)
			{
				_work = work;
			}

			public void Run()
			{
				if (!_result.IsDisposed)
				{
					_result.Disposable = _work() ?? Disposable.Empty;
				}
			}

			public void Dispose()
			{
				_result.Dispose();
			}
		}
	}
}
