// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	/// <summary>An asynchronous operation with a result that reports progress.</summary>
	public interface IAsyncOperationWithProgress<TResult, TProgress> : IAsyncInfo
	{
		AsyncOperationWithProgressCompletedHandler<TResult, TProgress> Completed { get; set; }
		AsyncOperationProgressHandler<TResult, TProgress> Progress { get; set; }
		TResult GetResults();
	}
}
