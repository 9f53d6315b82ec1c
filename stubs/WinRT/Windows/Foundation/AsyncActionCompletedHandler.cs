// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	public delegate void AsyncActionCompletedHandler(IAsyncAction asyncInfo, AsyncStatus asyncStatus);
}
