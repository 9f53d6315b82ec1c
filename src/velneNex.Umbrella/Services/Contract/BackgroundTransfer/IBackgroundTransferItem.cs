/*
 * Enums and contract for one queued background transfer. An item exposes its request settings, its
 * upload content and a download-content lookup, cancellable Cancel, Pause and Resume tasks, and an
 * observable of its transfer state.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer
{
    public enum TransferPreference
    {
        [FallbackValue]
        None,

        UnmeteredOnly,

        Force,
    }

	public enum BackgroundTransferPriority
	{
        /// <summary>
        /// High is listed first, so it has value zero and is the enum's default, ahead of Normal.
        /// </summary>
        [FallbackValue]
		High,

		Normal
	}

    public interface IBackgroundTransferItem
    {
        string Id { get; }

        string SourceUri { get; }
        string DestinationUri { get; }
        DateTime EnqueueDate { get; }
        /// <summary>
        /// Nullable, unlike EnqueueDate, so it can be null.
        /// </summary>
        DateTime? LastUpdateDate { get; }
        string Method { get; }
        IDictionary<string, string> ExtraData { get; }
        TransferPreference TransferPreference { get; }
        IDictionary<string, string> Headers { get; }

        IStreamProvider UploadContent { get; }
        /// <summary>
        /// Download content is fetched as a cancellable task, while upload content is a plain
        /// property.
        /// </summary>
        Task<IStreamProvider> GetDownloadContent(System.Threading.CancellationToken ct);


        BackgroundTransferPriority Priority { get; }


        Task Cancel(System.Threading.CancellationToken ct);
        Task Pause(System.Threading.CancellationToken ct);
        Task Resume(System.Threading.CancellationToken ct);

        IObservable<BackgroundTransferState> GetAndObserveState();
    }
}
