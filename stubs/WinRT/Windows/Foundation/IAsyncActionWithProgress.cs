// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	/// <summary>An asynchronous action without a result that reports progress.</summary>
	public interface IAsyncActionWithProgress<TProgress> : IAsyncInfo
	{
		AsyncActionWithProgressCompletedHandler<TProgress> Completed { get; set; }
		AsyncActionProgressHandler<TProgress> Progress { get; set; }
		void GetResults();
	}
}
