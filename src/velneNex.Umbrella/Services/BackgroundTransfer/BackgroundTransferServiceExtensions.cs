/*
 * Filters a background transfer service's queue, optionally by a caller predicate and by each
 * item's live transfer state, and exposes it either as a stream of arrays or as a one-shot task.
 * The state-filtered overload builds on the predicate overload, and both task overloads take the
 * first array their stream produces.
 */
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Services.BackgroundTransfer
{
	public static class BackgroundTransferServiceExtensions
	{
		/// <summary>
		/// A null selector passes each queue array through unchanged; otherwise each emitted queue
		/// is filtered into a new array.
		/// </summary>
		public static IObservable<IBackgroundTransferItem[]> GetAndObserveQueue(this IBackgroundTransferService service, Func<IBackgroundTransferItem, bool> selector)
		{
			return service
				.GetAndObserveQueue()
				.Select(queue => selector == null ? queue : queue.Where(selector).ToArray());
		}

		/// <summary>
		/// Completes with the first filtered queue the service emits, or is cancelled through ct.
		/// </summary>
		public static Task<IBackgroundTransferItem[]> GetQueue(this IBackgroundTransferService service, CancellationToken ct, Func<IBackgroundTransferItem, bool> selector)
			=> service.GetAndObserveQueue(selector).FirstAsync(ct);

		/// <summary>
		/// Emits the subset of selected items whose current state matches transferState,
		/// re-evaluating whenever the queue or any item's state changes.
		/// </summary>
		public static IObservable<IBackgroundTransferItem[]> GetAndObserveQueue(this IBackgroundTransferService service, Func<IBackgroundTransferItem, bool> selector, TransferState transferState)
		{
			return service
				.GetAndObserveQueue(selector)
				.SelectManyDisposePrevious(queue =>
				{
					// CombineLatest emits only after every item's state stream has produced a
					// value, so the result waits for all items in a non-empty queue.
					return queue.Any()
						? queue
							.Select(queueItem => queueItem
								.GetAndObserveState()
								.Select(state => new { State = state, Item = queueItem }))
							.CombineLatest()
							.Select(itemsAndStates => itemsAndStates
								.Where(item => item.State?.State == transferState)
								.Select(item => item.Item)
								.Trim()
								.ToArray())
						: Observable.Return(queue, Schedulers.Default);
				});
		}

		/// <summary>
		/// Same as the unfiltered task overload, but waits for the first state-filtered array.
		/// </summary>
		public static Task<IBackgroundTransferItem[]> GetQueue(this IBackgroundTransferService service, CancellationToken ct, Func<IBackgroundTransferItem, bool> selector, TransferState transferState)
			=> service.GetAndObserveQueue(selector, transferState).FirstAsync(ct);
	}
}
