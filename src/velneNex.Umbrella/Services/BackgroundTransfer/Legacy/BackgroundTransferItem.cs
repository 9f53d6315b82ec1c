/*
 * Models one background upload or download request, built either fresh from a scope and URI or
 * rebuilt from a persisted queue record plus the platform transfer operation. Enqueue, Cancel and
 * Remove each wrap a call into the owning service as an async value and log around it. Their
 * parameterless overloads use the service's InteractionScheduler. The item counts as an upload
 * exactly when UploadContent is non-null, and State records its lifecycle for persistence and
 * display.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy;
using Windows.Networking.BackgroundTransfer;
using IBackgroundTransferOperation = Windows.Networking.BackgroundTransfer.IBackgroundTransferOperation;

namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
	internal class BackgroundTransferItem : IBackgroundTransferItem
	{
		private readonly BackgroundTransferService _service;


		/// <summary>
		/// A new item starts as a GET with a fresh hyphenated GUID id ("D" format), empty headers
		/// and extra data, in-memory download content and state New; EnqueuedDate is left null
		/// here.
		/// </summary>
		public BackgroundTransferItem(BackgroundTransferService service, string scope, string uri)
		{
			_service = service;
			Scope = scope;
			Uri = uri;
			Method = "GET";
			DownloadContent = new MemoryStreamProvider();

			Id = Guid.NewGuid().ToString("D");
			Headers = new Dictionary<string, string>();
			ExtraData = new Dictionary<string, string>();
			State = ItemState.New;
		}

		/// <summary>
		/// Headers are not part of the queue record, so they come back empty. When transfer is
		/// null, TransferId becomes Guid.Empty and GetTransferState yields Completed.
		/// </summary>
		internal BackgroundTransferItem(BackgroundTransferService service, string scope, BackgroundTransferQueueItem queueItem, IBackgroundTransferOperation transfer)
		{
			_service = service;
			DownloadContent = new MemoryStreamProvider();

			Id = queueItem.Id;
			TransferId = transfer?.Guid ?? Guid.Empty;
			State = GetTransferState(transfer);
			Scope = scope;

			EnqueuedDate = queueItem.EnqueueDateTime.DateTime;
			LastUpdateDate = DateTimeOffset.UtcNow.DateTime;
			TransferPreference = queueItem.Preference;
			Method = queueItem.Method;

			// UploadContent is created only for uploads because IsUpload tests it for null, which
			// lets the Upload/Download type survive a save and restore through FromItem.
			if (queueItem.Type == BackgroundTransferQueueItemType.Upload)
			{
				UploadContent = new MemoryStreamProvider();
			}

			Headers = new Dictionary<string, string>(0);
			// ExtraData is copied so later edits to the item do not change the queue record it
			// came from.
			ExtraData = new Dictionary<string, string>(queueItem.ExtraData.Count);
			foreach (var i in queueItem.ExtraData)
			{
				ExtraData[i.Key] = i.Value;
			}
		}

		/// <summary>
		/// Completed is the fallback when transfer is null or is neither an UploadOperation nor a
		/// DownloadOperation. For example, PausedNoNetwork maps to Enqueued because the transfer is
		/// still pending, while any status not listed falls through to Error.
		/// </summary>
		private static ItemState GetTransferState(IBackgroundTransferOperation transfer)
		{

			var status = BackgroundTransferStatus.Completed;

			var upload = transfer as UploadOperation;
			if (upload != null)
			{
				status = upload.Progress.Status;
			}

			var download = transfer as DownloadOperation;
			if (download != null)
			{
				status = download.Progress.Status;
			}

			switch (status)
			{
				case BackgroundTransferStatus.Idle:
				case BackgroundTransferStatus.Running:
				case BackgroundTransferStatus.PausedByApplication:
				case BackgroundTransferStatus.PausedCostedNetwork:
				case BackgroundTransferStatus.PausedNoNetwork:
					return ItemState.Enqueued;

				case BackgroundTransferStatus.Completed:
					return ItemState.Completed;

				case BackgroundTransferStatus.Canceled:
					return ItemState.Canceled;

				case BackgroundTransferStatus.Error:
				default:
					return ItemState.Error;
			}
		}

		public string Id { get; private set; }

		public Guid TransferId { get; set; }

		public string Uri { get; private set; }

		public string Scope { get; set; }

		public DateTime? EnqueuedDate { get; internal set; }

		public DateTime? LastUpdateDate { get; internal set; }
		
		public string Method { get; set; }
		
		public IDictionary<string, string> ExtraData { get; private set; }

		public TransferPreference TransferPreference { get; set; }

		public IDictionary<string, string> Headers { get; private set; }

		public IStreamProvider UploadContent { get; set; }

		public IStreamProvider DownloadContent { get; set; }
		
		public IAsyncValue<IObservable<BackgroundTransferState>> Enqueue()
		{
			return Enqueue(_service.InteractionScheduler);
		}

		/// <summary>
		/// The scheduler is passed on to the service's Enqueue. Failures are logged and rethrown,
		/// so the returned async value still faults for the caller.
		/// </summary>
		public IAsyncValue<IObservable<BackgroundTransferState>> Enqueue(IScheduler scheduler)
		{
			return
				AsyncValue.FromTask(
					async ct =>
					{
						try
						{
							var result = await _service.Enqueue(ct, this,scheduler);
							_log.InfoFormat("Successfully enqueued {0} ({1})", Id, Uri);
							return result;
						}
						catch (Exception e)
						{
							_log.Error("Fail to enqueue", e);
							throw;
						}

					});
		}

		public IAsyncValue<Unit> Cancel()
		{
			return Cancel(_service.InteractionScheduler);
		}
		/// <summary>
		/// Here the scheduler is given to AsyncValue.FromTask itself; Remove below follows the same
		/// pattern.
		/// </summary>
		public IAsyncValue<Unit> Cancel(IScheduler scheduler)
		{
			return
				AsyncValue.FromTask(
				async ct =>
				{
					_log.InfoFormat("Cancelling {0} ({1})", Id, Uri);
					await _service.Cancel(ct, this);
				},scheduler);
		}

		public IAsyncValue<Unit> Remove()
		{
			return Remove(_service.InteractionScheduler);
		}

		public IAsyncValue<Unit> Remove(IScheduler scheduler)
		{
			return
				AsyncValue.FromTask(
					async ct =>
					{
						_log.InfoFormat("Removing {0} ({1})", Id, Uri);
						await _service.Remove(ct, this);
					},scheduler);
		}

		/// <summary>
		/// Upload versus download is not stored anywhere; it is inferred from whether upload
		/// content exists.
		/// </summary>
		internal bool IsUpload { get { return UploadContent != null; } }

		public void MoveDownloadedFile(string destinationFilename)
		{
			throw new NotImplementedException();
		}

		private static readonly ILog _log = LogManager.GetLogger(typeof(BackgroundTransferItem));

		/// <summary>
		/// Lifecycle state; ToQueueState converts it for persistence and ToString prints it.
		/// </summary>
		internal ItemState State { get; set; }

		internal int IsRemoved;


		public override string ToString()
		{
			// Formatted with the invariant culture, so the text does not vary by locale.
			return "TransferItem (uri={0}, state={1}, type={2})".InvariantCultureFormat(Uri, State, IsUpload ? "Upload" : "Download");
		}

		internal enum ItemState
		{
			New,
			Enqueued,
			Completed,
			Canceled,
			Error
		}
	}
}
