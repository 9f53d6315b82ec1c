// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	public delegate void AsyncOperationProgressHandler<TResult, TProgress>(IAsyncOperationWithProgress<TResult, TProgress> asyncInfo, TProgress progressInfo);
}
