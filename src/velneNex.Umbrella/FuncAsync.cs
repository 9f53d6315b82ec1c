using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella
{
	/// <summary>
	/// An asynchronous function that receives the cancellation token first.
	/// </summary>
	public delegate Task<TResult> FuncAsync<TResult>(CancellationToken ct);
}
