using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy;

namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
	/// <summary>
	/// The queue that the legacy transfer items (<see cref="BackgroundTransferItem"/>) are enqueued
	/// in, cancelled and removed from. Only what the items call is here: nothing in the program
	/// creates this service (the app registers the <c>Services.BackgroundTransfer</c> one), so no
	/// worker transfers its items. Each item has one state stream, which fails with
	/// <see cref="CancelException"/> when the item is cancelled.
	/// </summary>
	public class BackgroundTransferService
	{
		private static readonly ILog _log = LogManager.GetLogger(typeof(BackgroundTransferService));

		private readonly object _gate = new object();
		private readonly List<Entry> _entries = new List<Entry>();

		/// <param name="interactionScheduler">Where the items' async values (Enqueue, Cancel, Remove) are delivered.</param>
		public BackgroundTransferService(IScheduler interactionScheduler)
		{
			InteractionScheduler = interactionScheduler.NotNull("interactionScheduler");
		}

		internal IScheduler InteractionScheduler { get; private set; }

		/// <summary>
		/// Puts a new item in the queue and gives its state stream. An item already queued gives the
		/// stream it has.
		/// </summary>
		internal Task<IObservable<BackgroundTransferState>> Enqueue(CancellationToken ct, BackgroundTransferItem item, IScheduler scheduler)
		{
			Entry entry;
			lock (_gate)
			{
				entry = _entries.FirstOrDefault(e => e.Item == item);
				if (entry == null)
				{
					if (item.State != BackgroundTransferItem.ItemState.New || item.IsRemoved != 0)
					{
						throw new InvalidOperationException("Only a new item can be enqueued ({0}).".InvariantCultureFormat(item));
					}

					var now = DateTimeOffset.UtcNow.DateTime;
					item.EnqueuedDate = now;
					item.LastUpdateDate = now;
					item.State = BackgroundTransferItem.ItemState.Enqueued;

					entry = new Entry(item);
					entry.Status.OnNext(BackgroundTransferState.CreateWaiting(WaitingReason.WaitingForBeingEnqueue));
					_entries.Add(entry);
				}
			}

			IObservable<BackgroundTransferState> states = entry.Status;
			return Task.FromResult(scheduler == null ? states : states.ObserveOn(scheduler));
		}

		/// <summary>
		/// Stops the item: its state stream fails with <see cref="CancelException"/> and it leaves
		/// the queue.
		/// </summary>
		internal Task Cancel(CancellationToken ct, BackgroundTransferItem item)
		{
			var entry = Take(item);
			if (entry != null)
			{
				CancelEntry(entry);
			}
			return Task.CompletedTask;
		}

		/// <summary>
		/// Takes the item out of the queue, cancelling it first when it is not finished.
		/// </summary>
		internal Task Remove(CancellationToken ct, BackgroundTransferItem item)
		{
			if (Interlocked.Exchange(ref item.IsRemoved, 1) == 0)
			{
				var entry = Take(item);
				if (entry != null)
				{
					CancelEntry(entry);
					entry.Status.Dispose();
				}
			}
			return Task.CompletedTask;
		}

		private static void CancelEntry(Entry entry)
		{
			var item = entry.Item;
			if (item.State == BackgroundTransferItem.ItemState.Enqueued || item.State == BackgroundTransferItem.ItemState.New)
			{
				_log.InfoFormat("Cancelled {0}", item);

				item.State = BackgroundTransferItem.ItemState.Canceled;
				item.LastUpdateDate = DateTimeOffset.UtcNow.DateTime;
				entry.Status.OnError(new CancelException());
			}
		}

		private Entry Take(BackgroundTransferItem item)
		{
			lock (_gate)
			{
				var entry = _entries.FirstOrDefault(e => e.Item == item);
				_entries.Remove(entry);
				return entry;
			}
		}

		private sealed class Entry
		{
			public Entry(BackgroundTransferItem item)
			{
				Item = item;
				Status = new BackgroundTransferItemStatusSubject(item);
			}

			public BackgroundTransferItem Item { get; private set; }

			public BackgroundTransferItemStatusSubject Status { get; private set; }
		}
	}
}
