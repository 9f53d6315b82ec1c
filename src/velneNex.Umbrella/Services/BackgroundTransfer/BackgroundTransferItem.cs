/*
 * Represents one background download and turns Windows DownloadOperation snapshots into
 * BackgroundTransferState values. Each snapshot arrives through OnDownloadProgress, and any
 * failure code arrives through OnDownloadError. GetAndObserveState maps each snapshot with
 * GetState, and falls back to _initialValue while no operation is known. Cancel, Pause and Resume
 * are forwarded to the owner by Id, and equality and hashing also rest on Id alone. Items built
 * without a scheduler carry no subject and report a single null operation.
 */
using System;
using System.Collections.Generic;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using Windows.Networking.BackgroundTransfer;
using BackgroundTransferPriority = velneNex.Umbrella.Services.Contract.BackgroundTransfer.BackgroundTransferPriority;
using Windows.Storage;
using Windows.Web;
using System.Reactive.Threading.Tasks;

namespace velneNex.Umbrella.Services.BackgroundTransfer
{
	public class BackgroundTransferItem : IBackgroundTransferItemInternal, IBackgroundTransferItem, IDisposable
	{
		private readonly IScheduler _backgroundScheduler;
		internal readonly IBackgroundTransferService OwnerService;
		/// <summary>
		/// Holds the latest DownloadOperation for subscribers. It stays null for items from the
		/// first constructor, which OnDownloadProgress and GetAndObserveDownloadOperation guard
		/// against.
		/// </summary>
		private ReplayOneSubject<DownloadOperation> _download;
		/// <summary>
		/// Last failure code, read by GetState only when a snapshot has Error status.
		/// </summary>
		private WebErrorStatus _error;
		/// <summary>
		/// State reported while the operation is null. The second constructor sets it for a missing
		/// or new download; otherwise it stays at its default.
		/// </summary>
		private BackgroundTransferState _initialValue;

		internal BackgroundTransferItem(IBackgroundTransferService ownerService, string id, string sourceUri, string destinationUri, IDictionary<string, string> extraData,
		                                IDictionary<string, string> headers, TransferPreference transferPreference, BackgroundTransferPriority priority, DateTime enqueueDate = new DateTime())
		{
			OwnerService = ownerService.Validation().NotNull("ownerService");
			Id = id;
			SourceUri = sourceUri;
			DestinationUri = destinationUri;
			ExtraData = extraData;
			Headers = headers;
			TransferPreference = transferPreference;
			Priority = priority;
			EnqueueDate = enqueueDate;
			// Both dates start equal, but only EnqueueDate can be changed later.
			EnqueuedDate = enqueueDate;
		}

		public string Id { get; }

		public string SourceUri { get; }

		public string DestinationUri { get; }

		public DateTime EnqueuedDate { get; }

		public DateTime? LastUpdateDate { get; }

		public string Method { get; }

		public IDictionary<string, string> ExtraData { get; }

		public TransferPreference TransferPreference { get; }

		public IDictionary<string, string> Headers { get; }

		/// <summary>
		/// This class only models downloads, so asking for upload content throws.
		/// </summary>
		public IStreamProvider UploadContent => throw new NotSupportedException();

		public BackgroundTransferPriority Priority { get; }

		public DateTime EnqueueDate { get; set; }

		public async Task<IStreamProvider> GetDownloadContent(CancellationToken ct)
		{
			// Takes only the current state; content is returned only for a finished transfer,
			// otherwise null. The state is null while it is not known yet.
			var state = await GetAndObserveState().FirstAsync(ct);
			if (state?.State == TransferState.Complete)
			{
				return await InnerGetContent(ct);
			}
			return null;
		}

		public async Task Cancel(CancellationToken ct)
		{
			// The owner must be a BackgroundTransferService, or this cast throws
			// InvalidCastException; the same holds for Pause and Resume.
			await ((BackgroundTransferService)OwnerService).Cancel(ct, Id);
		}

		public async Task Pause(CancellationToken ct)
		{
			await ((BackgroundTransferService)OwnerService).Pause(ct, Id);
		}

		public async Task Resume(CancellationToken ct)
		{
			await ((BackgroundTransferService)OwnerService).Resume(ct, Id);
		}

		public override int GetHashCode()
		{
			// Hashes Id alone to agree with Equals, which compares only the Id listed in Fields; a
			// null Id hashes to 0.
			return Id?.GetHashCode() ?? 0;
		}

		public override bool Equals(object obj)
		{
			return this.Equality().Equal(obj, Fields);
		}

		private static readonly Func<BackgroundTransferItem, object[]> Fields = obj => new object[] { obj.Id };

		internal BackgroundTransferItem(IScheduler backgroundScheduler, IBackgroundTransferService ownerService, string id, string sourceUri, string destinationUri, IDictionary<string, string> extraData,
		                                IDictionary<string, string> headers, TransferPreference transferPreference, BackgroundTransferPriority priority, bool hasAssociatedDownload,
		                                bool newlyCreatedDownload,
		                                DateTime enqueueDate = new DateTime())
			: this(ownerService, id, sourceUri, destinationUri, extraData, headers, transferPreference, priority, enqueueDate)
		{
			_backgroundScheduler = backgroundScheduler.Validation().NotNull("backgroundScheduler");
			// The subject is created on the background scheduler, so operation updates are
			// delivered through it.
			_download = new ReplayOneSubject<DownloadOperation>(_backgroundScheduler);
			
			// With no download there is nothing left to fetch, so the item starts as complete; a
			// new download starts waiting as if the user requested it. An existing download keeps
			// the default state until its first snapshot arrives.
			if (!hasAssociatedDownload)
			{
				_initialValue = BackgroundTransferState.CreateComplete();
			}
			else if (newlyCreatedDownload)
			{
				_initialValue = BackgroundTransferState.CreateWaiting(WaitingReason.RequestedByUser);
			}

			// Pushes the null seed so that GetAndObserveState reports _initialValue before any
			// operation arrives.
			_download.OnNext(null);
		}

		public IObservable<BackgroundTransferState> GetAndObserveState()
		{
			return GetAndObserveDownloadOperation().Select(download => download == null ? _initialValue : GetState(download));
		}

		public IObservable<DownloadOperation> GetAndObserveDownloadOperation()
		{
			// An item built by the first constructor has no subject and no download: it gives
			// null, as a subject still holding its seed does.
			return _download ?? Observable.Return<DownloadOperation>(null);
		}

		public async Task<IStreamProvider> InnerGetContent(CancellationToken ct)
		{
			// Reads the finished file from DestinationUri, which must be a full file-system path
			// for GetFileFromPathAsync.
			var file = await StorageFile.GetFileFromPathAsync(DestinationUri);
			return new FileStreamProvider(file, "application/octet-stream", false);
		}

		public void OnDownloadProgress(DownloadOperation download)
		{
			// Does nothing for items that have no subject.
			_download?.OnNext(download);
		}

		public void OnDownloadError(WebErrorStatus error)
		{
			// GetState reads this only while mapping an Error snapshot, so it must be recorded
			// before the OnDownloadProgress call that carries that status, or the earlier code is
			// used.
			_error = error;
		}

		private double GetProgress(DownloadOperation download)
		{
			double progress = 1;
			// Example: 250 of 1000 bytes gives 0.25. With a zero total the ratio cannot be formed,
			// so progress stays 1 and a warning is logged.
			if (download.Progress.TotalBytesToReceive > 0)
			{
				progress = (double)download.Progress.BytesReceived / download.Progress.TotalBytesToReceive;
			}
			else if (this.Log().IsWarnEnabled)
			{
				this.Log().Warn($"{download.Progress.TotalBytesToReceive} bytes to receive for download : {download.Guid}");
			}

			return progress;
		}

		private ErrorReason GetErrorReason(WebErrorStatus error)
		{
			// Several web codes share one reason; for example, Unauthorized and
			// ProxyAuthenticationRequired both give AppAuthenicationError. Any code not listed,
			// including the default when no error was recorded, gives Unknown.
			switch (error)
			{
				case WebErrorStatus.UnexpectedServerError:
					return ErrorReason.NetworkError;
				case WebErrorStatus.BadRequest:
					return ErrorReason.AppError;
				case WebErrorStatus.Unauthorized:
					return ErrorReason.AppAuthenicationError;
				case WebErrorStatus.Forbidden:
					return ErrorReason.AppAuthorizationError;
				case WebErrorStatus.NotFound:
					return ErrorReason.AppFileNotFoundError;
				case WebErrorStatus.ProxyAuthenticationRequired:
					return ErrorReason.AppAuthenicationError;
				case WebErrorStatus.InternalServerError:
					return ErrorReason.NetworkError;
				case WebErrorStatus.BadGateway:
					return ErrorReason.AppDeviceError;
				case WebErrorStatus.GatewayTimeout:
					return ErrorReason.NetworkUnavailable;
				default:
					return ErrorReason.Unknown;
			}
		}

		private BackgroundTransferState GetState(DownloadOperation download)
		{
			switch (download.Progress.Status)
			{
				case BackgroundTransferStatus.Idle:
					return BackgroundTransferState.CreateWaiting(WaitingReason.RequestedByUser);
				case BackgroundTransferStatus.Running:
					// Equal counts while Running count as complete early, once the total size is
					// known; at zero of zero nothing has been received yet.
					if (download.Progress.TotalBytesToReceive > 0 && download.Progress.BytesReceived == download.Progress.TotalBytesToReceive)
					{
						return BackgroundTransferState.CreateComplete();
					}

					// At a zero total, GetProgress yields 1, so the download state carries full
					// progress without being complete.
					return BackgroundTransferState.CreateDownload(null, GetProgress(download));
				case BackgroundTransferStatus.PausedByApplication:
					return BackgroundTransferState.CreatePaused(GetProgress(download), PauseReason.ApplicationPaused);
				case BackgroundTransferStatus.PausedCostedNetwork:
					return BackgroundTransferState.CreatePaused(GetProgress(download), PauseReason.WaitingForWifi);
				case BackgroundTransferStatus.PausedNoNetwork:
					return BackgroundTransferState.CreatePaused(GetProgress(download), PauseReason.WaitingToReconnect);
				case BackgroundTransferStatus.Completed:
					return BackgroundTransferState.CreateComplete();
				case BackgroundTransferStatus.Canceled:
					// A cancelled operation maps to waiting for a retry rather than to an error.
					return BackgroundTransferState.CreateWaitingRetry();
				case BackgroundTransferStatus.Error:
					return BackgroundTransferState.CreateError(GetErrorReason(_error));
				case BackgroundTransferStatus.PausedSystemPolicy:
					return BackgroundTransferState.CreatePaused(GetProgress(download), PauseReason.WaitingForSystemPolicy);
				default:
					// Any status not handled above throws.
					throw new ArgumentOutOfRangeException();
			}
		}

		public void Dispose()
		{
			_download.SafeDispose();
		}
	}
}
