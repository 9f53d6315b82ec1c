// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	/// <summary>An asynchronous operation with a result.</summary>
	public interface IAsyncOperation<TResult> : IAsyncInfo
	{
		AsyncOperationCompletedHandler<TResult> Completed { get; set; }
		TResult GetResults();
	}
}
