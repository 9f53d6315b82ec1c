/*
 * A plain property bag filled from a live transfer item by FromBackgroundTransferItem. The record
 * keeps its own copies of the two dictionaries, so later changes to the item's dictionaries do not
 * reach it.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;

namespace velneNex.Umbrella.Patterns.Persistence
{
	/// <summary>
	/// What the background transfer service persists of a queued transfer, so that the item can
	/// be rebuilt after the application restarts.
	/// </summary>
	public class TransferQueueItem
	{
		public string Id { get; set; }

		public string SourceUri { get; set; }

		public string DestinationUri { get; set; }

		public IDictionary<string, string> ExtraData { get; set; }

		public IDictionary<string, string> Headers { get; set; }

		public TransferPreference TransferPreference { get; set; }

		public BackgroundTransferPriority Priority { get; set; }

		public DateTime EnqueueDate { get; set; }

		public static TransferQueueItem FromBackgroundTransferItem(IBackgroundTransferItem item)
		{
			if (item == null)
			{
				throw new ArgumentNullException("item");
			}

			// Each dictionary is copied, or left null when the item has none; the copies use the
			// default key comparer, not any comparer of the source dictionary.
			return new TransferQueueItem
			{
				Id = item.Id,
				SourceUri = item.SourceUri,
				DestinationUri = item.DestinationUri,
				ExtraData = item.ExtraData == null ? null : new Dictionary<string, string>(item.ExtraData),
				Headers = item.Headers == null ? null : new Dictionary<string, string>(item.Headers),
				TransferPreference = item.TransferPreference,
				Priority = item.Priority,
				EnqueueDate = item.EnqueueDate,
			};
		}
	}
}
