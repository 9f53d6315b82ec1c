/*
 * Enums for waiting, transfer state, pause and error reasons, and the service contract. The
 * service creates items through a builder callback, exposes the queue as an observable of item
 * arrays, starts processing and clears all items.
 */
using System;
using System.Threading.Tasks;
using Windows.Networking.BackgroundTransfer;
using velneNex.Umbrella.Services.BackgroundTransfer;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer
{
	/// <summary>
	/// Each reason is its own bit, so reasons combine. For example, WaitingForWifi |
	/// WaitingForPower is 2 | 4 = 6, and Unknown is 0, meaning no bit is set.
	/// </summary>
	[Flags]
	public enum WaitingReason : byte
	{
		Unknown,

		WaitingForBeingEnqueue = 1 << 0,
		/// <summary>CannotDownloadMode &amp;&amp; CostlyNetwork</summary>
		WaitingForWifi = 1 << 1,
		WaitingForPower = 1 << 2,
		BatteryTooLow = 1 << 3,
		WaitingForNetwork = 1 << 4,
		RequestedByUser = 1 << 5
	}

	public enum TransferState
	{
		Waiting,

		Paused,

		Transferring,

		Complete,

		/// <summary>
		/// Completed shares Complete's value, so the two compare equal.
		/// </summary>
		Completed = Complete,

        WaitingRetry,

        Error
	}


    public enum PauseReason
    {
        Unknown = 0,
        QueuedForWifi,
        WaitingForNetwork,
        WaitingToRetry,
        ApplicationPaused,
        WaitingForSystemPolicy,
        /// <summary>
        /// These aliases share values with QueuedForWifi and WaitingForNetwork, so a switch cannot
        /// list both names of a pair as separate cases.
        /// </summary>
        WaitingForWifi = QueuedForWifi,
        WaitingToReconnect = WaitingForNetwork,
    }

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
        NetworkError,
        NetworkUnavailable,
        AppError,
        AppAuthenicationError,
        AppAuthorizationError,
        AppFileNotFoundError,
        AppDeviceError
    }

	public interface IBackgroundTransferService
	{
        Task<IBackgroundTransferItem> Create(System.Threading.CancellationToken ct, Action<IBackgroundTransferItemBuilder> buildAction);
        IObservable<IBackgroundTransferItem[]> GetAndObserveQueue();

        Task Start(System.Threading.CancellationToken ct);

        Task ClearAll(System.Threading.CancellationToken ct);
	}
}
