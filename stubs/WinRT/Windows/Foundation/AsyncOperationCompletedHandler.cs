// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	public delegate void AsyncOperationCompletedHandler<TResult>(IAsyncOperation<TResult> asyncInfo, AsyncStatus asyncStatus);
}
