// Part of the stand-in for the Windows Runtime.
namespace Windows.Foundation
{
	/// <summary>An asynchronous action without a result.</summary>
	public interface IAsyncAction : IAsyncInfo
	{
		AsyncActionCompletedHandler Completed { get; set; }
		void GetResults();
	}
}
