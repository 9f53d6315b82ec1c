/*
 * Per-item transfer hooks: build the request for an item, then handle its TransferResult through
 * Complete.
 */
using System.Collections.Immutable;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage.Streams;

namespace velneNex.Umbrella.Services.Contract.Transfers
{
	public interface ITransferHandler<T>
	{
		Task<ITransferRequest> CreateRequest(CancellationToken ct, T item);

        Task Complete(CancellationToken ct, TransferResult<T> result);
	}
}
