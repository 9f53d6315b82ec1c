/*
 * Represents one download in one of two states. A finished download is backed by a DownloadData
 * record and a delegate that opens its content. A running download is backed by a live transfer.
 * The first constructor builds the finished case and the second the running one. Each property
 * reads the data when it is present and otherwise falls back to the transfer, so IsCompleted
 * simply tells whether data was supplied.
 */
using System;
using System.IO;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Services.Contract.Transfers;
using velneNex.Umbrella.Services.Transfers.Extensions;

namespace velneNex.Umbrella.Services.Transfers
{
	internal class Download<T> : IDownload<T> where T : class
	{
		private readonly ITransfer<T> _transfer;
		private readonly DownloadData<T> _data;
		private readonly FuncAsync<Stream> _streamProvider;
		private readonly IScheduler _scheduler;

		public Download(DownloadData<T> data, FuncAsync<Stream> streamProvider, ITransfer<T> transfer, IScheduler scheduler)
		{
			_data = data;
			_streamProvider = streamProvider;
			_transfer = transfer;
			_scheduler = scheduler;
		}

		public Download(ITransfer<T> transfer)
		{			
			_transfer = transfer;
		}

		public DateTimeOffset EnqueuedDate => _data?.EnqueuedDate ?? _transfer.EnqueueDate;

		public DateTimeOffset? CompletedDate => _data?.CompletedDate;

		/// <summary>
		/// Like EnqueuedDate: from the data once completed, otherwise from the live transfer.
		/// </summary>
		public T Source => _data?.Source ?? _transfer.Source;

		public bool IsCompleted => _data != null;

		public async Task<Stream> GetContent(CancellationToken ct, bool throwIfNotCompleted = false)
		{
			// Without a stream provider there is no content to open yet, so callers get an empty
			// Stream.Null by default, or an exception when they pass throwIfNotCompleted.
			if (_streamProvider == null)
			{
				if (throwIfNotCompleted)
				{
					throw new InvalidOperationException("Download is not completed yet");
				}
				return Stream.Null;
			}

			return await _streamProvider(ct);
		}

		/// <summary>
		/// A running download forwards the transfer's progress, while a finished one emits a single
		/// completed progress on the stored scheduler and then ends.
		/// </summary>
		public IObservable<TransferProgress> GetAndObserveProgress()
			=> _transfer?.GetAndObserveProgress() ?? Observable.Return(TransferProgress.CreateComplete(), _scheduler);
	}

	public class DownloadData<T>
	{
		public T Source { get; set; }

		public DateTimeOffset EnqueuedDate { get; set; }

		public DateTimeOffset CompletedDate { get; set; }

		public string FileName { get; set; }
	}
}
