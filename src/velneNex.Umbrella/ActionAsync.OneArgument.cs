using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella
{
	/// <summary>
	/// An asynchronous action of one argument that receives the cancellation token first.
	/// </summary>
	public delegate Task ActionAsync<in T>(CancellationToken ct, T arg);
}
