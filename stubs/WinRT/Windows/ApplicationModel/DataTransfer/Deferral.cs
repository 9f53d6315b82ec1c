// Part of the stand-in for the Windows Runtime.
using System.Threading.Tasks;

namespace Windows.ApplicationModel.DataTransfer
{
	/// <summary>What the transfer deferrals share: a completion the transfer waits for.</summary>
	internal sealed class Deferral
	{
		private readonly TaskCompletionSource<bool> _completion = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

		public Task Completed => _completion.Task;

		public void Complete() => _completion.TrySetResult(true);
	}
}
