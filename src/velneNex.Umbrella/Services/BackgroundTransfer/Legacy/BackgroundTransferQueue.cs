/*
 * Persisted snapshot of the transfer queue: queue records grouped by scope into arrays, tagged
 * with StorageVersion 1. The public constructor and settable properties are hidden from editor
 * browsing. FromItems builds a snapshot from live items, and the extension class maps item states
 * to their persisted counterparts.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Windows.Networking.BackgroundTransfer;

namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
	public class BackgroundTransferQueue
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public BackgroundTransferQueue()
		{
			StorageVersion = 1;
			// The public constructor starts with an empty ConcurrentDictionary. The private one
			// keeps whatever dictionary it is given, which is the plain Dictionary produced by
			// ToDictionary.
			Scopes = new ConcurrentDictionary<string, BackgroundTransferQueueItem[]>();
		}

		private BackgroundTransferQueue(IDictionary<string, BackgroundTransferQueueItem[]> scopes)
		{
			StorageVersion = 1;
			Scopes = scopes;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public int StorageVersion { get; set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public IDictionary<string, BackgroundTransferQueueItem[]> Scopes { get; set; }

		internal static BackgroundTransferQueue FromItems(BackgroundTransferItem[] items)
		{
			// Example: items with scopes "a", "b", "a" produce two keys; the two "a" records are
			// ordered newest EnqueuedDate first before each is converted by FromItem.
			return new BackgroundTransferQueue(items.GroupBy(ì => ì.Scope).ToDictionary(grp => grp.Key, itms => itms.OrderByDescending(i => i.EnqueuedDate).Select(BackgroundTransferQueueItem.FromItem).ToArray()));
		}
	}

	internal static class BackgroundTransferItemStateExtensions
	{
		/// <summary>
		/// Each of the five states maps to the member with the same name; any other value throws
		/// ArgumentException.
		/// </summary>
		internal static BackgroundTransferQueueItemState ToQueueState(this BackgroundTransferItem.ItemState itemState)
		{
			switch (itemState)
			{
				case BackgroundTransferItem.ItemState.New:
					return BackgroundTransferQueueItemState.New;
				case BackgroundTransferItem.ItemState.Enqueued:
					return BackgroundTransferQueueItemState.Enqueued;
				case BackgroundTransferItem.ItemState.Completed:
					return BackgroundTransferQueueItemState.Completed;
				case BackgroundTransferItem.ItemState.Canceled:
					return BackgroundTransferQueueItemState.Canceled;
				case BackgroundTransferItem.ItemState.Error:
					return BackgroundTransferQueueItemState.Error;

				default:
					throw new System.ArgumentException("unknown", "itemState");
			}

		}
	}
}
