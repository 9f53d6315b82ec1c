/*
 * Runs Rx scheduled work on a fixed number of long-running worker tasks that share one concurrent
 * FIFO queue. The constructor builds one semaphore and one runner per degree of parallelism.
 * Schedule enqueues an item and releases a waiting semaphore to wake a runner. Each runner
 * dequeues in a loop, skips cancelled items and passes exceptions to onError. Timed overloads wait
 * on Scheduler.Default and then enqueue here. Dispose sets a flag and releases every semaphore so
 * that runners finding the queue empty leave their loop.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.Concurrency
{
	public partial class PriorityEventLoopScheduler2 : IScheduler, IDisposable
	{
		/// <summary>
		/// Pairs queued work with the disposable handed to the caller: disposing it before a runner
		/// reaches the item marks the item cancelled.
		/// </summary>
		private class ScheduledItem
		{
			private readonly Func<IDisposable> _action;
			private readonly SingleAssignmentDisposable _disposable = new SingleAssignmentDisposable();

			public ScheduledItem(Func<IDisposable> action)
			{
				_action = action;
			}

			public bool IsCancelled
			{
				get { return _disposable.IsDisposed; }
			}

			public IDisposable Disposable
			{
				get { return _disposable; }
			}

			public void Invoke()
			{
				// SingleAssignmentDisposable accepts one assignment, so each item must be invoked
				// at most once.
				_disposable.Disposable = _action();
			}
		}

		private int _degreeOfParallelism;
		private Func<Action, Task> _taskFactory;
		private Action<Exception> _onError;

		private ConcurrentQueue<ScheduledItem> _queue = new ConcurrentQueue<ScheduledItem>();
		private Task[] _runners;
		private bool _disposed;
		private bool _exitIfEmpty;
		private SemaphoreSlim[] _semaphores;
		/// <summary>
		/// When false, runners are created but not started.
		/// </summary>
		private bool _autoStart = true;

		public PriorityEventLoopScheduler2(Action<Exception> onError, int degreeOfParallelism = 1, Func<Action, Task> taskFactory = null,
			string name = null, bool exitIfEmpty = false)
		{
			// EnsureThread calls Start on whatever the factory returns, so a custom factory must
			// return a task that has not been started.
			_taskFactory = taskFactory ?? DefaultThreadFactory;
			_onError = onError;
			_degreeOfParallelism = degreeOfParallelism;
			_exitIfEmpty = exitIfEmpty;

			// Must follow the field assignments, because EnsureThread sizes its arrays from
			// _degreeOfParallelism.
			EnsureThread();
		}

		private static Task DefaultThreadFactory(Action action)
		{
			return new Task(action, TaskCreationOptions.LongRunning);
		}

		public DateTimeOffset Now
		{
			get { return DateTimeOffset.Now; }
		}

		/// <summary>
		/// The action fires on Scheduler.Default at the due time and only enqueues, so the work
		/// itself still runs on a runner.
		/// </summary>
		public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			// shameless cheat
			return Scheduler.Default.Schedule(state, dueTime, (_, s) => Schedule(s, action));
		}

		public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
		{
			// shameless cheat
			return Scheduler.Default.Schedule(state, dueTime, (_, s) => Schedule(s, action));
		}

		public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
		{
			// Passing this lets the action reschedule follow-up work onto this scheduler.
			var item = new ScheduledItem(() => action(this, state));
			_queue.Enqueue(item);

			// find a semaphore that is waiting
			// this is not thread safe, but also not really important
			for (var i = 0; i < _semaphores.Length; i++)
			{
				var sem = _semaphores[i];
				// A count of 0 marks a semaphore not yet released. For example, with counts
				// [1,0,0] only index 1 is released.
				if (sem.CurrentCount == 0)
				{
					sem.Release();
					break;
				}
			}

			return item.Disposable;
		}

		protected void EnsureThread()
		{
			// Stops a second call from creating extra runners.
			if (_runners != null)
				return;

			// Semaphores start at 0, so a runner blocks until Schedule or Dispose releases it.
			_semaphores = Enumerable.Range(0, _degreeOfParallelism)
				.Select(_ => new SemaphoreSlim(0)).ToArray();

			_runners = Enumerable.Range(0, _degreeOfParallelism)
				.Select(index =>
				{
					// Each lambda captures its own index, so runner i waits only on semaphore i.
					var thread = _taskFactory(() =>
						Scheduler.CurrentThread.Schedule(() => Run(_semaphores[index])));

					if (_autoStart)
						thread.Start();
					return thread;
				}).ToArray();
		}

		private void Run(SemaphoreSlim semaphore)
		{
			while (true)
			{
				// wait for an item otherwise
				if (_queue.Count == 0)
				{
					// A permit left over from an earlier Release lets the runner pass without
					// blocking, even when no item is left.
					semaphore.Wait();
				}

				// don't aquire if queue is empty
				ScheduledItem command;
				// Another runner may take the item between the count check and this call, so
				// command can be null.
				_queue.TryDequeue(out command);

				if (command != null)
				{
					var cancelled = command.IsCancelled;

					try
					{
						if (!cancelled)
						{
							command.Invoke();
						}
					}
					catch (Exception ex)
					{
						// The item is caught individually so the loop keeps running. With a null
						// onError the exception is dropped.
						if (_onError != null)
							_onError(ex);
					}
				}
				else
				{
					// Exit happens only on an empty dequeue, so items still queued after Dispose
					// are still run first.
					if (_disposed)
						break;

					if (_exitIfEmpty)
					{
						CleanupThread();
						break;
					}
				}
			}
		}

		public void Dispose()
		{
			// The flag is set before the releases so that a woken runner finding no item sees it
			// and exits.
			_disposed = true;

			if (_semaphores != null)
			{
				foreach (var semaphore in _semaphores)
				{
					semaphore.Release();
				}
			}
		}
	}
}
