/*
 * Builds read-only snapshots of a transfer's progress; the private constructor and private setters
 * leave the static factories as the only way to create and fill one. Each factory sets a state
 * together with the percentages and status code that fit it, and anything it does not set keeps
 * its type's default value.
 */
namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy
{
	public class BackgroundTransferState
	{
		public static BackgroundTransferState CreateWaiting(WaitingReason reason = WaitingReason.Unknown)
		{
			return new BackgroundTransferState
			{
				State = TransferState.Waiting,
				WaitingReason = reason
			};
		}

		public static BackgroundTransferState CreateUpload(double uploadPercentage)
		{
			return new BackgroundTransferState
			{
				State = TransferState.Transferring,
				UploadPercentage = uploadPercentage
			};
		}

		public static BackgroundTransferState CreateDownload(long? statusCode, double downloadPercentage)
		{
			// UploadPercentage is forced to 1 because the download phase follows a finished
			// upload; CreateDownload(200, 0.4) yields upload 1 and download 0.4.
			return new BackgroundTransferState
			{
				State = TransferState.Transferring,
				UploadPercentage = 1,
				DownloadPercentage = downloadPercentage,
				StatusCode = statusCode
			};
		}

		public static BackgroundTransferState CreateComplete(long? statusCode)
		{
			return new BackgroundTransferState
			{
				State = TransferState.Complete,
				StatusCode = statusCode,
				UploadPercentage = 1,
				DownloadPercentage = 1
			};
		}

		public static BackgroundTransferState CreateWaitingRetry()
		{
			// Both percentages are reset to 0, and StatusCode is -1 rather than null.
			return new BackgroundTransferState
			{
				State = TransferState.WaitingRetry, StatusCode = -1, UploadPercentage = 0, DownloadPercentage = 0
			};
		}

		/// <summary>
		/// Private, so a caller can only get an instance through one of the factories above.
		/// </summary>
		private BackgroundTransferState()
		{
		}

		public double UploadPercentage { get; private set; }
		public double DownloadPercentage { get; private set; }
		public long? StatusCode { get; private set; }
		public TransferState State { get; private set; }
		public WaitingReason WaitingReason { get; private set; }
	}
}
