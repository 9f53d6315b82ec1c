// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	public delegate void AsyncActionProgressHandler<TProgress>(IAsyncActionWithProgress<TProgress> asyncInfo, TProgress progressInfo);
}
