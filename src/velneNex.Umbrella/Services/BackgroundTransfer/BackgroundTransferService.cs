/*
 * Keeps a queue of Windows background downloads in two places: an in-memory array published
 * through _currentQueue, and persisted storage through _dataPersister. The first read of
 * _currentQueue builds it by loading the persisted entries and reattaching to any download the
 * system still reports as active, matched by GUID string. Enqueue creates the destination file and
 * the download, persists the item, adds it to the in-memory queue and then starts the transfer.
 * Cancel and ClearAll stop operations and drop the entries from both places. Additions and
 * removals copy the current array, change the copy and publish it, under a one-slot semaphore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using System.Net.Http;
using Windows.Foundation;
using Windows.Networking.BackgroundTransfer;
using Windows.Storage;
using Windows.Web;
using System.Reactive.Concurrency;
using System.Reactive.Threading.Tasks;

namespace velneNex.Umbrella.Services.BackgroundTransfer
{
	public class BackgroundTransferService : IBackgroundTransferService
	{
		/// <summary>
		/// Holds the latest queue snapshot. Changes publish a new array rather than mutating the
		/// old one, and FirstAsync on it yields the current snapshot.
		/// </summary>
		private readonly ReplayOneSubject<IBackgroundTransferItemInternal[]> _currentQueue;
		private readonly IScheduler _backgroundScheduler;
		private readonly IDataPersister<TransferQueueItem[]> _dataPersister;
		/// <summary>
		/// Serializes AddToQueue and RemoveFromQueue, so two copy-change-publish sequences cannot
		/// overwrite each other's result.
		/// </summary>
		private readonly SemaphoreSlim _queueGate = new SemaphoreSlim(1, 1);
		private const string DOWNLOADS_FOLDER_NAME = "Downloads";

		public BackgroundTransferService(
				IScheduler backgroundScheduler,
				IDataPersister<TransferQueueItem[]> dataPersister
			)
		{
			_backgroundScheduler = backgroundScheduler.NotNull("backgroundScheduler");
			_dataPersister = dataPersister.NotNull("dataPersister");

			// The initial value comes from BuildQueue. Awaiting FirstAsync on the subject is how
			// the other methods wait for that build to finish.
			_currentQueue = new ReplayOneSubjectWithInitialValue<IBackgroundTransferItemInternal[]>(backgroundScheduler, this.BuildQueue);
		}

		/// <summary>
		/// The item returned is the one Enqueue creates, whose id is the download GUID, not the
		/// item built here.
		/// </summary>
		public async Task<IBackgroundTransferItem> Create(CancellationToken ct, Action<IBackgroundTransferItemBuilder> buildAction)
		{
			var builder = new BackgroundTransferItemBuilder();
			buildAction(builder);
			return await this.Enqueue(ct, builder.AsBackgroundTransferItem(this));
		}

		public IObservable<IBackgroundTransferItem[]> GetAndObserveQueue()
		{
			return _currentQueue;
		}

		public Task Start(CancellationToken ct)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// When nothing is stored yet (null), this saves a one-element array. Otherwise it appends
		/// through Update, where Safe covers a null array.
		/// </summary>
		private async Task PersistItem(CancellationToken ct, IBackgroundTransferItem item)
		{
			var items = await _dataPersister.Load(ct);
			if (items == null)
			{
				await _dataPersister.Save(ct, new []
				{
					TransferQueueItem.FromBackgroundTransferItem(item)
				});
			}
			else
			{
				await _dataPersister.Update(ct,
					queueItems => queueItems.Safe().Concat(TransferQueueItem.FromBackgroundTransferItem(item))
															.ToArray());
			}
		}

		/// <summary>
		/// A non-null destinationUri overrides the stored one. BuildQueue calls this without it.
		/// </summary>
		private IBackgroundTransferItemInternal CreateItemFromPersistedStorage(TransferQueueItem transferQueueItem, string destinationUri = null)
		{
			return new BackgroundTransferItem(
				this, transferQueueItem.Id, transferQueueItem.SourceUri, destinationUri ?? transferQueueItem.DestinationUri,
				transferQueueItem.ExtraData, transferQueueItem.Headers, transferQueueItem.TransferPreference, transferQueueItem.Priority, transferQueueItem.EnqueueDate);
		}

		/// <summary>
		/// Every stored entry with a matching id is dropped.
		/// </summary>
		private Task RemoveItemFromPersistedStorage(CancellationToken ct, string id)
		{
			return _dataPersister.Update(ct,
				queueItems => queueItems
							.Where(
								queueItem => queueItem.Id != id
							)
							.ToArray()
			);
		}

		private Task RemoveAllItemsFromPersistedStorage(CancellationToken ct)
		{
			return _dataPersister.Update(ct,
				queueItems => new TransferQueueItem[0]
			);
		}

		internal async Task<IBackgroundTransferItemInternal> Enqueue(CancellationToken ct, IBackgroundTransferItemInternal item)
		{
			// The queue is built from storage before the new item is stored, or the first build
			// would read the new item back as a transfer already queued under its id.
			await _currentQueue.FirstAsync(ct);

			// A string that is not an absolute URI throws here, before any file is created.
			var sourceUri = new Uri(item.SourceUri);
			StorageFile destinationFile = null;

			// GenerateUniqueName keeps an existing file from being overwritten, so the final path
			// can differ from the requested one. That is why destinationFile.Path, not
			// item.DestinationUri, is stored.
			if (item.DestinationUri.HasValueTrimmed())
			{
				var folderPath = Path.GetDirectoryName(item.DestinationUri);
				var fileName = Path.GetFileName(item.DestinationUri);
				var folder = await StorageFolder.GetFolderFromPathAsync(folderPath);
				destinationFile = await folder.CreateFileAsync(fileName, CreationCollisionOption.GenerateUniqueName).AsTask(ct);
			}
			else
			{
				var folder = await ApplicationData.Current.LocalFolder.CreateFolderAsync(DOWNLOADS_FOLDER_NAME, CreationCollisionOption.OpenIfExists).AsTask(ct);
				destinationFile = await folder.CreateFileAsync(sourceUri.Segments.Last(), CreationCollisionOption.GenerateUniqueName).AsTask(ct);
			}

			if (destinationFile == null)
			{
				throw new Exception(string.Format("No destination file for download : {0}", item.Id));
			}

			// Headers are set on the downloader before CreateDownload so that this operation
			// carries them.
			var downloader = new BackgroundDownloader();
			foreach (var header in item.Headers.Safe())
			{
				downloader.SetRequestHeader(header.Key, header.Value);
			}
			var download = downloader.CreateDownload(sourceUri, destinationFile);

			// Using the download GUID as the id is what lets BuildQueue match persisted entries to
			// the system's active downloads after a restart.
			var newItem = new BackgroundTransferItem(
				_backgroundScheduler,
				this,
				download.Guid.ToStringInvariant(),
				item.SourceUri,
				destinationFile.Path,
				item.ExtraData,
				item.Headers,
				item.TransferPreference,
				item.Priority,
				true,
				true,
				DateTime.Now
			);

			// The item is persisted and queued before the transfer starts, so progress and errors
			// always have a queued item to report to.
			await PersistItem(ct, newItem);
			await AddToQueue(ct, newItem);

			HandleDownload(download, newItem.OnDownloadProgress, newItem.OnDownloadError, start: true);

			return newItem;
		}

		/// <summary>
		/// Queue entries are unique by id. On a duplicate, the existing item is cancelled, which
		/// removes it from the queue and storage, and the add is retried once with ignoreDuplicates
		/// set, so the recursion stops after one retry.
		/// </summary>
		private async Task AddToQueue(CancellationToken ct, IBackgroundTransferItemInternal item, bool ignoreDuplicates = false)
		{
			IBackgroundTransferItemInternal existingItem;
			await _queueGate.WaitAsync(ct);
			try
			{
				var items = await _currentQueue.FirstAsync(ct);
				var currentQueue = new List<IBackgroundTransferItemInternal>(items);

				existingItem = currentQueue.FirstOrDefault(_ => _.Id.Equals(item.Id));
				if (existingItem == null)
				{
					currentQueue.Add(item);
					_currentQueue.OnNext(currentQueue.ToArray());
				}
			}
			finally
			{
				_queueGate.Release();
			}

			// This runs after the gate is released because existingItem.Cancel reaches
			// RemoveFromQueue, which waits on the same non-reentrant semaphore. Holding the gate
			// here would deadlock.
			if (existingItem != null)
			{
				this.Log().WarnIfEnabled(() => "A transfer was queued for a source that was already downloaded ({0}).".InvariantCultureFormat(item.Id));

				if (ignoreDuplicates)
				{
					this.Log().ErrorIfEnabled(() => "Ignoring duplicate transfer item since it was already processed.");
				}
				else
				{
					await existingItem.Cancel(ct);
					await AddToQueue(ct, item, true);
				}
			}
		}

		private async Task RemoveFromQueue(CancellationToken ct, IBackgroundTransferItemInternal item)
		{
			await _queueGate.WaitAsync(ct);
			try
			{
				var items = await _currentQueue.FirstAsync(ct);
				var currentQueue = new List<IBackgroundTransferItemInternal>(items);

				// Every entry whose id matches is removed. An id that is absent still republishes
				// an unchanged copy.
				currentQueue.Remove(i => i.Id == item.Id);
				_currentQueue.OnNext(currentQueue.ToArray());
			}
			finally
			{
				_queueGate.Release();
			}
		}

		/// <summary>
		/// A failure to list the active downloads is logged and rethrown, so the queue's first
		/// value faults. Each persisted entry becomes a queue item, and only entries with a
		/// matching system operation are marked as downloading and reattached. The others stay
		/// queued but idle.
		/// </summary>
		private async Task<IBackgroundTransferItemInternal[]> BuildQueue(CancellationToken ct)
		{
			IDictionary<string, DownloadOperation> activeDownloads = null;
			try
			{
				IReadOnlyList<DownloadOperation> downloads = await BackgroundDownloader.GetCurrentDownloadsAsync();
				activeDownloads = downloads.Safe().ToDictionary(_ => _.Guid.ToStringInvariant(), _ => _);
			}
			catch (Exception e)
			{
				this.Log().Error("Unable to get active downloads", e);
				throw;
			}
			var queue = new List<IBackgroundTransferItemInternal>();

			var items = await _dataPersister.Load(ct);
			foreach (var item in items.Safe())
			{
				var downloadedItem = CreateItemFromPersistedStorage(item);
				// The lookup uses the stored id, which is the download GUID string used as the
				// dictionary key.
				var operation = activeDownloads.GetValueOrDefault(item.Id);

				var newDownloadTask = new BackgroundTransferItem(
					_backgroundScheduler,
					this,
					downloadedItem.Id,
					downloadedItem.SourceUri,
					downloadedItem.DestinationUri,
					downloadedItem.ExtraData,
					downloadedItem.Headers,
					downloadedItem.TransferPreference,
					downloadedItem.Priority,
					//instead of leaving the isdownloading flag to what data is stored in the TransferQueueItem, will check to see if we still have an active download for this queue item and set IsDownloading to true
					operation != null,
					false,
					downloadedItem.EnqueueDate
				);

				if (operation != null)
				{
					HandleDownload(operation, newDownloadTask.OnDownloadProgress, newDownloadTask.OnDownloadError, start: false);
				}
				queue.Add(newDownloadTask);
			}

			return queue.ToArray();
		}

		/// <summary>
		/// Progress reports go to onProgress and completion goes to OnTransferCompleted. A
		/// synchronous exception from starting or attaching is converted from its HResult to a
		/// WebErrorStatus and passed to onError instead of being thrown.
		/// </summary>
		private void HandleDownload(DownloadOperation download, Action<DownloadOperation> onProgress, Action<WebErrorStatus> onError, bool start)
		{
			try
			{
				// StartAsync begins a new transfer, and AttachAsync reconnects to one the system
				// already has running.
				var asyncInfo = start ? download.StartAsync() : download.AttachAsync();

				asyncInfo.Progress = (_, progressInfo) => onProgress(progressInfo);
				asyncInfo.Completed = (info, status) => this.OnTransferCompleted(info, download, status, onError);
			}
			catch (Exception e)
			{
				onError(BackgroundTransferError.GetStatus(e.HResult));
			}
		}

		private void OnTransferCompleted(
			IAsyncOperationWithProgress<DownloadOperation, DownloadOperation> asyncInfo,
			DownloadOperation info, AsyncStatus status, Action<WebErrorStatus> onError)
		{
			// Only the Error status reaches the item through onError. Canceled, Completed and
			// Started are only logged.
			switch (status)
			{
				case AsyncStatus.Canceled:
					if (this.Log().IsInfoEnabled)
						this.Log().Info("Canceled downloading : {0}".InvariantCultureFormat(info.Guid));
					break;

				case AsyncStatus.Completed:
					if (this.Log().IsInfoEnabled)
						this.Log().Info("Completed downloading : {0}".InvariantCultureFormat(info.Guid));
					break;

				case AsyncStatus.Error:
					onError(BackgroundTransferError.GetStatus(asyncInfo.ErrorCode.HResult));
					this.Log().Error("Error while downloading : {0}".InvariantCultureFormat(info.Guid), asyncInfo.ErrorCode);
					break;

				case AsyncStatus.Started:
					if (this.Log().IsInfoEnabled)
						this.Log().Info("Started downloading : {0}".InvariantCultureFormat(info.Guid));
					break;
			}
		}

		/// <summary>
		/// An id not in the queue does nothing. Otherwise the system operation, if any, is
		/// cancelled by cancelling an attach to it. The entry is then removed from memory first and
		/// storage second.
		/// </summary>
		internal async Task Cancel(CancellationToken ct, string id)
		{
			var items = await _currentQueue.FirstAsync(ct);
			var queueItem = items.FirstOrDefault(i => i.Id == id);

			// Update actual queue value
			if (queueItem != null)
			{
				var download = await queueItem.GetAndObserveDownloadOperation().FirstAsync(ct);
				if(download!=null)
					download.AttachAsync().Cancel();
				await RemoveFromQueue(ct, queueItem);
				await RemoveItemFromPersistedStorage(ct, id);
			}
		}

		/// <summary>
		/// The operations are cancelled concurrently. The empty array is then published directly,
		/// without taking _queueGate.
		/// </summary>
		public async Task ClearAll(CancellationToken ct)
		{
			var items = await _currentQueue.FirstAsync(ct);
			await Task.WhenAll(items.Select(async item =>
			{
				if (item != null)
				{
					var download = await item.GetAndObserveDownloadOperation().FirstAsync(ct);
					if (download != null)
						download.AttachAsync().Cancel();
				}
			}));
			await RemoveAllItemsFromPersistedStorage(ct);

			_currentQueue.OnNext(new IBackgroundTransferItemInternal[0]);
		}

		/// <summary>
		/// Returns null when the id is not queued, or when the queued item has no operation yet.
		/// </summary>
		private async Task<DownloadOperation> FindDownloadOperationForId(CancellationToken ct, string id)
		{
			var items = await _currentQueue.FirstAsync(ct);
			var queueItem = items.FirstOrDefault(i => i.Id == id);

			if (queueItem != null)
			{
				var download = await queueItem.GetAndObserveDownloadOperation().FirstAsync(ct);

				return download;
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Pause and Resume do nothing when no operation is found for the id.
		/// </summary>
		internal async Task Pause(CancellationToken ct, string id)
		{
			var operation = await FindDownloadOperationForId(ct, id);
			if (operation != null)
				operation.Pause();
		}

		internal async Task Resume(CancellationToken ct, string id)
		{
			var operation = await FindDownloadOperationForId(ct, id);
			if (operation != null)
				operation.Resume();
		}
	}
}
