/*
 * Two readiness contracts: one exposes an async value, the other a cancellable task.
 */
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using Windows.Foundation;

namespace velneNex.Umbrella.Presentation.Light
{
	public interface IWaitable
	{
		IAsyncValue<Unit> WaitUntilReady { get; }
	}

	public interface IWaitable2
	{
		Task WaitUntilReady(CancellationToken ct);
	}
}
