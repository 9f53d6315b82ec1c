using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella
{
	/// <summary>
	/// An asynchronous action of two arguments that receives the cancellation token first.
	/// </summary>
	public delegate Task ActionAsync<in T1, in T2>(CancellationToken ct, T1 arg1, T2 arg2);
}
