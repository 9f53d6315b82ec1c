/*
 * Flat, persistable record of one transfer item: its id, transfer GUID, URI, upload/download type,
 * state, enqueue time, preference, method and extra data. FromItem produces it from a live item,
 * and BackgroundTransferItem's restoring constructor reads it back. Headers and stream contents
 * are not stored.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy;
using Windows.Networking.BackgroundTransfer;

namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class BackgroundTransferQueueItem
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string Id { get; set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Guid TransferId { get; set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string Uri { get; set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public BackgroundTransferQueueItemType Type { get; set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public BackgroundTransferQueueItemState State
		{
			get; set;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public DateTimeOffset EnqueueDateTime
		{
			get; set;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public TransferPreference Preference
		{
			get; set;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public string Method
		{
			get; set;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public Dictionary<string, string> ExtraData
		{
			get; set;
		}

		
		private BackgroundTransferQueueItem()
		{

		}



		/// <summary>
		/// The item must already have EnqueuedDate set, because .Value throws on null. The
		/// DateTimeOffset offset follows the DateTime Kind: Utc gives a zero offset, while Local or
		/// Unspecified gives the local offset.
		/// </summary>
		internal static BackgroundTransferQueueItem  FromItem(BackgroundTransferItem item)
		{
			var baqueueItem = new BackgroundTransferQueueItem()
			{
				Id = item.Id,
				TransferId = item.TransferId,
				Uri = item.Uri,
				Type = item.IsUpload ? BackgroundTransferQueueItemType.Upload : BackgroundTransferQueueItemType.Download,
				State = item.State.ToQueueState(),
				EnqueueDateTime = new DateTimeOffset(item.EnqueuedDate.Value),
				Preference = item.TransferPreference,
				Method = item.Method,
				ExtraData = new Dictionary<string, string>(item.ExtraData.Count)
			};
			// Copying the entries keeps the record from sharing a dictionary with the live item,
			// so later item edits do not change the saved data.
			foreach (var i in item.ExtraData)
			{
				baqueueItem.ExtraData[i.Key] = i.Value;
			}

			return baqueueItem;
		}
	}
}
