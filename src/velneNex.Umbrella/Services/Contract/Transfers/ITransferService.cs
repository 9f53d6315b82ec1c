/*
 * Pause and waiting reasons, transfer states and the generic transfer service. TryEnqueue adds a
 * transfer for a source item and GetAndObserveQueue reports the queue; each transfer can be
 * canceled, paused, resumed and observed for progress.
 */
using System;
using System.Collections.Immutable;
using System.Threading;
using System.Threading.Tasks;
using Windows.Networking.BackgroundTransfer;

namespace velneNex.Umbrella.Services.Contract.Transfers
{
    public enum PauseReason
    {
        Unknown = 0,
        QueuedForWifi,
        WaitingForNetwork,
        WaitingToRetry,
        Application,
    }

    [Flags]
    public enum WaitingReason : byte
    {
        Unknown,

        WaitingForBeingEnqueue = 1 << 0,
        /// <summary>CannotDownloadMode &amp;&amp; CostlyNetwork</summary>
        WaitingForWifi = 1 << 1,
        WaitingForPower = 1 << 2,
        BatteryTooLow = 1 << 3,
        WaitingForNetwork = 1 << 4
    }

    public enum TransferState
    {
        Waiting,
        Paused,
        Transferring,

        /// <summary>
        /// Complete, Cancelled and Error take 501 to 503, apart from Waiting, Paused and
        /// Transferring at 0 to 2. Completed and Failed alias Complete and Error.
        /// </summary>
        Complete = 501,
        Cancelled = 502,
        Error = 503,
        Completed = Complete,
        Failed = Error,
    }

    public interface ITransferService<T>
    {
        Task<ITransfer<T>> TryEnqueue(CancellationToken ct, T item);

        IObservable<IImmutableList<ITransfer<T>>> GetAndObserveQueue();
    }

    public interface ITransfer<out T>
    {
        T Source { get; }


        string Id { get; }
        Uri SourceUri { get; }
        DateTimeOffset EnqueueDate { get; }

        Task Cancel(CancellationToken ct);
        Task Pause(CancellationToken ct);
        Task Resume(CancellationToken ct);

        IObservable<TransferProgress> GetAndObserveProgress();
    }
}
