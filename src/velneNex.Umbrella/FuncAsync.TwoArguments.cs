using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella
{
	/// <summary>
	/// An asynchronous function of two arguments that receives the cancellation token first.
	/// </summary>
	public delegate Task<TResult> FuncAsync<in T1, in T2, TResult>(CancellationToken ct, T1 arg1, T2 arg2);
}
