// Part of the stand-in for the Windows Runtime.
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace System.Runtime.InteropServices.WindowsRuntime
{
	/// <summary>A .NET task seen as an <see cref="IAsyncAction"/>.</summary>
	internal sealed class TaskAsyncAction : TaskAsyncInfo<object, object>, IAsyncAction
	{
		public TaskAsyncAction(Func<CancellationToken, Task> start)
			: base((ct, _) => Wrap(start(ct)))
		{
		}

		public AsyncActionCompletedHandler Completed
		{
			get => GetCompleted<AsyncActionCompletedHandler>();
			set => SetCompleted(value);
		}

		public void GetResults() => GetResultsCore();

		protected override void InvokeCompleted(Delegate handler, AsyncStatus status)
			=> ((AsyncActionCompletedHandler)handler)(this, status);

		protected override void InvokeProgress(Delegate handler, object value)
		{
		}

		internal static async Task<object> Wrap(Task task)
		{
			if (task != null) await task.ConfigureAwait(false);
			return null;
		}
	}
}
