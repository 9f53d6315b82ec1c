using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella
{
	/// <summary>
	/// An asynchronous action that receives the cancellation token first.
	/// </summary>
	public delegate Task ActionAsync(CancellationToken ct);
}
