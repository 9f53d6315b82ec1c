using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;

namespace System
{
	/// <summary>
	/// Running asynchronous work on a scheduler and awaiting its result. In the System namespace,
	/// as Rx's own Subscribe helpers are, because that is the one namespace all the callers
	/// import.
	/// </summary>
	public static class SchedulerRunExtensions
	{
		/// <summary>
		/// Starts the function on the scheduler and gives its result. A token cancelled before the
		/// function starts cancels the run; afterwards the function sees the token.
		/// </summary>
		public static Task<TResult> Run<TResult>(this IScheduler scheduler, Func<CancellationToken, Task<TResult>> function, CancellationToken ct = default(CancellationToken))
		{
			if (scheduler == null)
			{
				throw new ArgumentNullException(nameof(scheduler));
			}
			if (function == null)
			{
				throw new ArgumentNullException(nameof(function));
			}

			var result = new TaskCompletionSource<TResult>();
			if (ct.IsCancellationRequested)
			{
				result.SetCanceled();
				return result.Task;
			}

			var state = 0; // 0: waiting, 1: started, 2: cancelled before start
			var scheduled = new SingleAssignmentDisposable();
			var registration = ct.Register(() =>
			{
				if (Interlocked.CompareExchange(ref state, 2, 0) == 0)
				{
					scheduled.Dispose();
					result.TrySetCanceled();
				}
			});

			scheduled.Disposable = scheduler.Schedule(() =>
			{
				if (Interlocked.CompareExchange(ref state, 1, 0) != 0)
				{
					return;
				}

				registration.Dispose();

				Task<TResult> task;
				try
				{
					task = function(ct);
				}
				catch (Exception e)
				{
					result.TrySetException(e);
					return;
				}

				if (task == null)
				{
					result.TrySetResult(default(TResult));
					return;
				}

				task.ContinueWith(t =>
				{
					if (t.IsFaulted)
					{
						result.TrySetException(t.Exception.InnerExceptions);
					}
					else if (t.IsCanceled)
					{
						result.TrySetCanceled();
					}
					else
					{
						result.TrySetResult(t.Result);
					}
				}, TaskContinuationOptions.ExecuteSynchronously);
			});

			return result.Task;
		}

		/// <summary>
		/// Starts the function on the scheduler and completes when it does.
		/// </summary>
		public static Task Run(this IScheduler scheduler, Func<CancellationToken, Task> function, CancellationToken ct = default(CancellationToken))
		{
			if (function == null)
			{
				throw new ArgumentNullException(nameof(function));
			}

			return scheduler.Run(async ct2 =>
			{
				await function(ct2);
				return true;
			}, ct);
		}

		/// <summary>
		/// Starts the function on the scheduler and gives its result.
		/// </summary>
		public static Task<TResult> Run<TResult>(this IScheduler scheduler, Func<Task<TResult>> function)
		{
			if (function == null)
			{
				throw new ArgumentNullException(nameof(function));
			}

			return scheduler.Run(_ => function());
		}

		/// <summary>
		/// Starts the function on the scheduler and completes when it does.
		/// </summary>
		public static Task Run(this IScheduler scheduler, Func<Task> function)
		{
			if (function == null)
			{
				throw new ArgumentNullException(nameof(function));
			}

			return scheduler.Run(_ => function());
		}
	}
}
