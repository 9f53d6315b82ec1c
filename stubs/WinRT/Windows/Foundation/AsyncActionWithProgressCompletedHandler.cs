// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	public delegate void AsyncActionWithProgressCompletedHandler<TProgress>(IAsyncActionWithProgress<TProgress> asyncInfo, AsyncStatus asyncStatus);
}
