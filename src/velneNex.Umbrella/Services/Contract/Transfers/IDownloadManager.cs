/*
 * Download manager keyed by a source item of type T. It gets or creates a download for an item,
 * refreshes or removes it, and observes the download list and each item's progress. Each download
 * reports completion, dates, its source, its content stream and progress.
 */
using System;
using System.Collections.Immutable;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Windows.Storage;

namespace velneNex.Umbrella.Services.Contract.Transfers
{
	public enum ErrorReason
	{
		Unknown,
		FileError,
		UnhandledHttpCode,
		HttpDataError,
		TooManyRedirects,
		InsufficientSpace,
		DeviceNotFound,
		CannotResume,
		FileAlreadyExists,

		BadGateway,
		BadRequest,
		Unauthorized,
		Forbidden,
		NotFound,
		InternalServerError,
		GatewayTimeout,
		ApplicationError
	}

    public interface IDownloadManager<T>
    {
        Task<IDownload<T>> GetOrCreate(CancellationToken ct, T item);
        
        Task<IDownload<T>> Get(CancellationToken ct, T item);
        
        IObservable<IImmutableList<IDownload<T>>> GetAndObserveDownloads();

        IObservable<TransferProgress> GetAndObserveProgress(T item);


        /// <summary>
        /// If transfer is done and failed, remove transfer and get a new one
        /// </summary>
        Task<IDownload<T>> Refresh(CancellationToken ct, T item);

        Task Remove(CancellationToken ct, T item);
    }

	/// <summary>
	/// Declared covariant (out T), so a download of a derived source type can be used where one of
	/// a base type is expected.
	/// </summary>
	public interface IDownload<out T>
	{
		bool IsCompleted { get; }
		DateTimeOffset EnqueuedDate { get; }
		DateTimeOffset? CompletedDate { get; }
		
		T Source { get; }
		

		Task<Stream> GetContent(CancellationToken ct, bool throwIfNotCompleted = false);

		IObservable<TransferProgress> GetAndObserveProgress();
	}
}
