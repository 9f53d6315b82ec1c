// Part of the stand-in for the Windows Runtime.
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices.WindowsRuntime;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System
{
	/// <summary>Bridges between Windows Runtime asynchronous actions/operations and .NET tasks.</summary>
	public static class WindowsRuntimeSystemExtensions
	{
		// ---- IAsyncAction ----

		public static Task AsTask(this IAsyncAction source) => AsTask(source, CancellationToken.None);

		public static Task AsTask(this IAsyncAction source, CancellationToken cancellationToken)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (source is TaskAsyncAction adapter && !cancellationToken.CanBeCanceled) return adapter.Task;

			var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
			source.Completed = (info, status) => Complete(completion, info, status, () => { info.GetResults(); return null; });
			Watch(completion, source, cancellationToken);
			return completion.Task;
		}

		public static TaskAwaiter GetAwaiter(this IAsyncAction source) => AsTask(source).GetAwaiter();

		// ---- IAsyncOperation<TResult> ----

		public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source) => AsTask(source, CancellationToken.None);

		public static Task<TResult> AsTask<TResult>(this IAsyncOperation<TResult> source, CancellationToken cancellationToken)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (source is TaskAsyncOperation<TResult> adapter && !cancellationToken.CanBeCanceled) return adapter.Task;

			var completion = new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);
			source.Completed = (info, status) => Complete(completion, info, status, info.GetResults);
			Watch(completion, source, cancellationToken);
			return completion.Task;
		}

		public static TaskAwaiter<TResult> GetAwaiter<TResult>(this IAsyncOperation<TResult> source) => AsTask(source).GetAwaiter();

		// ---- IAsyncActionWithProgress<TProgress> ----

		public static Task AsTask<TProgress>(this IAsyncActionWithProgress<TProgress> source)
			=> AsTask(source, CancellationToken.None, null);

		public static Task AsTask<TProgress>(this IAsyncActionWithProgress<TProgress> source, CancellationToken cancellationToken)
			=> AsTask(source, cancellationToken, null);

		public static Task AsTask<TProgress>(this IAsyncActionWithProgress<TProgress> source, IProgress<TProgress> progress)
			=> AsTask(source, CancellationToken.None, progress);

		public static Task AsTask<TProgress>(this IAsyncActionWithProgress<TProgress> source, CancellationToken cancellationToken, IProgress<TProgress> progress)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (progress != null) source.Progress = (info, value) => progress.Report(value);

			var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
			source.Completed = (info, status) => Complete(completion, info, status, () => { info.GetResults(); return null; });
			Watch(completion, source, cancellationToken);
			return completion.Task;
		}

		public static TaskAwaiter GetAwaiter<TProgress>(this IAsyncActionWithProgress<TProgress> source) => AsTask(source).GetAwaiter();

		// ---- IAsyncOperationWithProgress<TResult, TProgress> ----

		public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source)
			=> AsTask(source, CancellationToken.None, null);

		public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source, CancellationToken cancellationToken)
			=> AsTask(source, cancellationToken, null);

		public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source, IProgress<TProgress> progress)
			=> AsTask(source, CancellationToken.None, progress);

		public static Task<TResult> AsTask<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source, CancellationToken cancellationToken, IProgress<TProgress> progress)
		{
			if (source == null) throw new ArgumentNullException(nameof(source));
			if (progress != null) source.Progress = (info, value) => progress.Report(value);

			var completion = new TaskCompletionSource<TResult>(TaskCreationOptions.RunContinuationsAsynchronously);
			source.Completed = (info, status) => Complete(completion, info, status, info.GetResults);
			Watch(completion, source, cancellationToken);
			return completion.Task;
		}

		public static TaskAwaiter<TResult> GetAwaiter<TResult, TProgress>(this IAsyncOperationWithProgress<TResult, TProgress> source)
			=> AsTask(source).GetAwaiter();

		// ---- helpers ----

		private static void Complete<TResult>(TaskCompletionSource<TResult> completion, IAsyncInfo info, AsyncStatus status, Func<TResult> getResults)
		{
			switch (status)
			{
				case AsyncStatus.Completed:
					try
					{
						completion.TrySetResult(getResults());
					}
					catch (Exception ex)
					{
						completion.TrySetException(ex);
					}
					break;
				case AsyncStatus.Error:
					completion.TrySetException(info.ErrorCode ?? new InvalidOperationException("The asynchronous operation failed."));
					break;
				case AsyncStatus.Canceled:
					completion.TrySetCanceled();
					break;
			}
		}

		private static void Watch<TResult>(TaskCompletionSource<TResult> completion, IAsyncInfo source, CancellationToken cancellationToken)
		{
			if (!cancellationToken.CanBeCanceled) return;
			var registration = cancellationToken.Register(() =>
			{
				source.Cancel();
				// The task turns canceled as soon as the token fires, without waiting for the
				// source to report; in .NET the token only asks the source to cancel, and the task
				// ends when the source's completed handler runs.
				completion.TrySetCanceled(cancellationToken);
			});
			completion.Task.ContinueWith(_ => registration.Dispose(), CancellationToken.None, TaskContinuationOptions.ExecuteSynchronously, TaskScheduler.Default);
		}
	}
}
