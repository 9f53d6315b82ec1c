using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella
{
	/// <summary>
	/// An asynchronous function of one argument that receives the cancellation token first.
	/// </summary>
	public delegate Task<TResult> FuncAsync<in T, TResult>(CancellationToken ct, T arg);
}
