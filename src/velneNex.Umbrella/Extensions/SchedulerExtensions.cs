using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Logging;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Scheduling asynchronous work, and guarding schedulers against failing work.
	/// </summary>
	public static class SchedulerExtensions
	{
		#region ScheduleTask

		/// <summary>
		/// Schedules asynchronous work; disposing the result cancels the token given to it (and the
		/// work itself when it has not started yet). Failures are logged.
		/// </summary>
		public static IDisposable ScheduleTask(this IScheduler scheduler, Func<CancellationToken, IScheduler, Task> action)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			return scheduler.ScheduleTask(action, (ct, s, a) => a(ct, s));
		}

		/// <summary>
		/// Schedules an asynchronous function; disposing the result cancels it when it has not
		/// started yet. Failures are logged.
		/// </summary>
		public static IDisposable Schedule(this IScheduler scheduler, Func<Task> action)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			return scheduler.ScheduleTask(action, (ct, s, a) => a());
		}

		/// <summary>
		/// Schedules asynchronous work that receives a token; disposing the result cancels the token
		/// (and the work itself when it has not started yet). Failures are logged.
		/// </summary>
		public static IDisposable Schedule(this IScheduler scheduler, Func<CancellationToken, Task> action)
		{
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			return scheduler.ScheduleTask(action, (ct, s, a) => a(ct));
		}

		/// <summary>
		/// Schedules asynchronous work that receives <paramref name="state"/>; disposing the result
		/// cancels it. Failures are logged.
		/// </summary>
		public static IDisposable ScheduleTask<TState>(this IScheduler scheduler, TState state, Func<CancellationToken, IScheduler, TState, Task> action)
		{
			if (scheduler == null)
			{
				throw new ArgumentNullException(nameof(scheduler));
			}
			if (action == null)
			{
				throw new ArgumentNullException(nameof(action));
			}

			var cancellation = new CancellationDisposable();
			var scheduled = scheduler.Schedule(state, (self, s) =>
			{
				var ct = cancellation.Token;
				if (ct.IsCancellationRequested)
				{
					return Disposable.Empty;
				}

				Task task;
				try
				{
					task = action(ct, self, s);
				}
				catch (Exception e)
				{
					scheduler.Log().Error("A scheduled task failed.", e);
					return Disposable.Empty;
				}

				task?.ContinueWith(t =>
				{
					if (t.IsFaulted && !(ct.IsCancellationRequested && t.Exception.InnerException is OperationCanceledException))
					{
						scheduler.Log().Error("A scheduled task failed.", t.Exception.InnerException);
					}
				}, TaskContinuationOptions.ExecuteSynchronously);

				return Disposable.Empty;
			});

			return new CompositeDisposable(scheduled, cancellation);
		}

		#endregion

		#region AsSafe

		/// <summary>
		/// A scheduler that runs the work of <paramref name="scheduler"/> but catches what the work
		/// throws, logging it. Once disposed, it runs no more work.
		/// </summary>
		public static IDisposableScheduler AsSafe(this IScheduler scheduler)
		{
			return scheduler.AsSafe(null);
		}

		/// <summary>
		/// A scheduler that runs the work of <paramref name="scheduler"/> but hands what the work
		/// throws to <paramref name="onError"/> (logged when null). Once disposed, it runs no more
		/// work.
		/// </summary>
		public static IDisposableScheduler AsSafe(this IScheduler scheduler, Action<Exception> onError)
		{
			if (scheduler == null)
			{
				throw new ArgumentNullException(nameof(scheduler));
			}

			return new SafeScheduler(scheduler, onError);
		}

		private sealed class SafeScheduler : IDisposableScheduler
		{
			private readonly IScheduler _inner;
			private readonly Action<Exception> _onError;
			private volatile bool _isDisposed;

			public SafeScheduler(IScheduler inner, Action<Exception> onError)
			{
				_inner = inner;
				_onError = onError;
			}

			public DateTimeOffset Now => _inner.Now;

			public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action)
			{
				return _isDisposed ? Disposable.Empty : _inner.Schedule(state, Wrap(action));
			}

			public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action)
			{
				return _isDisposed ? Disposable.Empty : _inner.Schedule(state, dueTime, Wrap(action));
			}

			public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action)
			{
				return _isDisposed ? Disposable.Empty : _inner.Schedule(state, dueTime, Wrap(action));
			}

			private Func<IScheduler, TState, IDisposable> Wrap<TState>(Func<IScheduler, TState, IDisposable> action)
			{
				return (_, state) =>
				{
					if (_isDisposed)
					{
						return Disposable.Empty;
					}

					try
					{
						// The work reschedules through this scheduler, so it stays guarded.
						return action(this, state) ?? Disposable.Empty;
					}
					catch (Exception e)
					{
						OnError(e);
						return Disposable.Empty;
					}
				};
			}

			private void OnError(Exception e)
			{
				try
				{
					if (_onError != null)
					{
						_onError(e);
					}
					else
					{
						_inner.Log().Error("Unhandled exception in scheduled work.", e);
					}
				}
				catch
				{
					// The handler failing must not bring down the scheduler's thread.
				}
			}

			public void Dispose()
			{
				_isDisposed = true;
			}

			public override string ToString() => "Safe(" + _inner + ")";
		}

		#endregion
	}
}
