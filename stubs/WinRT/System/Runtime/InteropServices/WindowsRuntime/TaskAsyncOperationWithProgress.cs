// Part of the stand-in for the Windows Runtime.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
	/// <summary>A .NET task seen as an <see cref="IAsyncOperationWithProgress{TResult,TProgress}"/>.</summary>
	internal sealed class TaskAsyncOperationWithProgress<TResult, TProgress> : TaskAsyncInfo<TResult, TProgress>, IAsyncOperationWithProgress<TResult, TProgress>
	{
		public TaskAsyncOperationWithProgress(Func<CancellationToken, IProgress<TProgress>, Task<TResult>> start)
			: base(start)
		{
		}

		public AsyncOperationWithProgressCompletedHandler<TResult, TProgress> Completed
		{
			get => GetCompleted<AsyncOperationWithProgressCompletedHandler<TResult, TProgress>>();
			set => SetCompleted(value);
		}

		public AsyncOperationProgressHandler<TResult, TProgress> Progress
		{
			get => GetProgress<AsyncOperationProgressHandler<TResult, TProgress>>();
			set => SetProgress(value);
		}

		public TResult GetResults() => GetResultsCore();

		protected override void InvokeCompleted(Delegate handler, AsyncStatus status)
			=> ((AsyncOperationWithProgressCompletedHandler<TResult, TProgress>)handler)(this, status);

		protected override void InvokeProgress(Delegate handler, TProgress value)
			=> ((AsyncOperationProgressHandler<TResult, TProgress>)handler)(this, value);
	}
}
