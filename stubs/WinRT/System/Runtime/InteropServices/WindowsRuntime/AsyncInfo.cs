// Part of the stand-in for the Windows Runtime.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
	/// <summary>Starts .NET work and hands it out as Windows Runtime asynchronous actions and operations.</summary>
	public static class AsyncInfo
	{
		public static IAsyncAction Run(Func<CancellationToken, Task> taskProvider)
			=> new TaskAsyncAction(taskProvider);

		public static IAsyncOperation<TResult> Run<TResult>(Func<CancellationToken, Task<TResult>> taskProvider)
			=> new TaskAsyncOperation<TResult>(taskProvider);

		public static IAsyncActionWithProgress<TProgress> Run<TProgress>(Func<CancellationToken, IProgress<TProgress>, Task> taskProvider)
			=> new TaskAsyncActionWithProgress<TProgress>(taskProvider);

		public static IAsyncOperationWithProgress<TResult, TProgress> Run<TResult, TProgress>(Func<CancellationToken, IProgress<TProgress>, Task<TResult>> taskProvider)
			=> new TaskAsyncOperationWithProgress<TResult, TProgress>(taskProvider);

		/// <summary>An action that has already completed.</summary>
		public static IAsyncAction CompletedAction() => Run(_ => Task.CompletedTask);

		/// <summary>An operation that has already completed with <paramref name="result"/>.</summary>
		public static IAsyncOperation<TResult> FromResult<TResult>(TResult result) => Run(_ => Task.FromResult(result));

		/// <summary>An operation that has already failed with <paramref name="error"/>.</summary>
		public static IAsyncOperation<TResult> FromException<TResult>(Exception error) => Run(_ => Task.FromException<TResult>(error));
	}
}
