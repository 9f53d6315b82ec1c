// Part of the stand-in for the Windows Runtime.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
	/// <summary>A .NET task seen as an <see cref="IAsyncActionWithProgress{TProgress}"/>.</summary>
	internal sealed class TaskAsyncActionWithProgress<TProgress> : TaskAsyncInfo<object, TProgress>, IAsyncActionWithProgress<TProgress>
	{
		public TaskAsyncActionWithProgress(Func<CancellationToken, IProgress<TProgress>, Task> start)
			: base((ct, progress) => TaskAsyncAction.Wrap(start(ct, progress)))
		{
		}

		public AsyncActionWithProgressCompletedHandler<TProgress> Completed
		{
			get => GetCompleted<AsyncActionWithProgressCompletedHandler<TProgress>>();
			set => SetCompleted(value);
		}

		public AsyncActionProgressHandler<TProgress> Progress
		{
			get => GetProgress<AsyncActionProgressHandler<TProgress>>();
			set => SetProgress(value);
		}

		public void GetResults() => GetResultsCore();

		protected override void InvokeCompleted(Delegate handler, AsyncStatus status)
			=> ((AsyncActionWithProgressCompletedHandler<TProgress>)handler)(this, status);

		protected override void InvokeProgress(Delegate handler, TProgress value)
			=> ((AsyncActionProgressHandler<TProgress>)handler)(this, value);
	}
}
