// Part of the stand-in for the Windows Runtime.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
	/// <summary>A .NET task seen as an <see cref="IAsyncOperation{TResult}"/>.</summary>
	internal sealed class TaskAsyncOperation<TResult> : TaskAsyncInfo<TResult, object>, IAsyncOperation<TResult>
	{
		public TaskAsyncOperation(Func<CancellationToken, Task<TResult>> start)
			: base((ct, _) => start(ct))
		{
		}

		public AsyncOperationCompletedHandler<TResult> Completed
		{
			get => GetCompleted<AsyncOperationCompletedHandler<TResult>>();
			set => SetCompleted(value);
		}

		public TResult GetResults() => GetResultsCore();

		protected override void InvokeCompleted(Delegate handler, AsyncStatus status)
			=> ((AsyncOperationCompletedHandler<TResult>)handler)(this, status);

		protected override void InvokeProgress(Delegate handler, object value)
		{
		}
	}
}
