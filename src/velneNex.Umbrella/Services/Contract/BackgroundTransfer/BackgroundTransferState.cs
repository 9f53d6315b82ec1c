/*
 * Immutable snapshot of one background transfer's phase, progress and reason codes. Because the
 * constructor and every setter are private, instances come only from the static Create methods.
 * Each factory fixes the fields that belong to its phase: upload progress alone while sending,
 * upload pinned at 1 once downloading, both at 1 when complete, and status -1 with both
 * percentages at 0 for retry and error. Equality compares the values listed in Fields, and the
 * hash combines the status code with both percentages.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer
{
	public class BackgroundTransferState : IEqualityComparer<BackgroundTransferState>
	{
		/// <summary>
		/// Values compared by Equals: state, both percentages, status code and waiting reason.
		/// </summary>
		private static readonly Func<BackgroundTransferState, object[]> Fields = obj => new Object[] { obj.State, obj.DownloadPercentage, obj.UploadPercentage, obj.StatusCode, obj.WaitingReason };

		public static BackgroundTransferState CreateWaiting(WaitingReason reason = WaitingReason.Unknown)
		{
			return new BackgroundTransferState
			{
				State = TransferState.Waiting,
				WaitingReason = reason,
			};
		}

		public static BackgroundTransferState CreateUpload(double uploadPercentage)
		{
			return new BackgroundTransferState
			{
				State = TransferState.Transferring,
				UploadPercentage = uploadPercentage,
			};
		}

		/// <summary>
		/// Upload is pinned at 1, so a download snapshot always reports the upload as finished;
		/// download progress and status code come from the caller.
		/// </summary>
		public static BackgroundTransferState CreateDownload(long? statusCode, double downloadPercentage)
		{
			return new BackgroundTransferState
			{
				State = TransferState.Transferring,
				UploadPercentage = 1,
				DownloadPercentage = downloadPercentage,
				StatusCode = statusCode,
			};
		}

		public static BackgroundTransferState CreateComplete(long? statusCode = null)
		{
			return new BackgroundTransferState
			{
				State = TransferState.Complete,
				StatusCode = statusCode,
				UploadPercentage = 1,
				DownloadPercentage = 1,
			};
		}

		public static BackgroundTransferState CreatePaused(double downloadPercentage, PauseReason pauseReason = PauseReason.Unknown)
		{
			return new BackgroundTransferState
			{
				State = TransferState.Paused,
				PauseReason = pauseReason,
				UploadPercentage = 1,
				DownloadPercentage = downloadPercentage,
			};
		}

		/// <summary>
		/// Sets the status code to -1 and resets both percentages to 0, as CreateError does, but
		/// sets no error reason.
		/// </summary>
		public static BackgroundTransferState CreateWaitingRetry()
		{
			return new BackgroundTransferState
			{
				State = TransferState.WaitingRetry,
				StatusCode = -1,
				UploadPercentage = 0,
				DownloadPercentage = 0,
			};
		}

		public static BackgroundTransferState CreateError(ErrorReason errorReason)
		{
			return new BackgroundTransferState
			{
				State = TransferState.Error,
				ErrorReason = errorReason,
				StatusCode = -1,
				UploadPercentage = 0,
				DownloadPercentage = 0,
			};
		}

		/// <summary>
		/// Private, so instances exist only through the factories above.
		/// </summary>
		private BackgroundTransferState()
		{
			
		}

		public double UploadPercentage { get; private set; }

		public double DownloadPercentage { get; private set; }

		public long? StatusCode { get; private set; }

		public TransferState State { get; private set; }

		public WaitingReason WaitingReason { get; private set; }

		public ErrorReason ErrorReason { get; private set; }

		public PauseReason PauseReason { get; private set; }

		/// <summary>
		/// This is a lifted addition: a null StatusCode makes the whole sum null, so the hash falls
		/// back to 0. For example, CreateWaiting() hashes to 0. Equal snapshots share status and
		/// percentages, so they hash alike.
		/// </summary>
		public override int GetHashCode()
		{
			return (StatusCode?.GetHashCode() + DownloadPercentage.GetHashCode() + UploadPercentage.GetHashCode()) ?? 0;
		}

		public override bool Equals(object obj)
		{
			return this.Equality().Equal(obj, Fields);
		}

		/// <summary>
		/// object.Equals returns true for two nulls and false when only one side is null; otherwise
		/// it defers to the override above.
		/// </summary>
		public bool Equals(BackgroundTransferState x, BackgroundTransferState y)
		{
			return object.Equals(x, y);
		}

		public int GetHashCode(BackgroundTransferState obj)
		{
			return GetHashCode();
		}

        public override string ToString()
        {
	        return String.Format("State = {0}; DownloadPercentage = {1}; ErrorReason = {2}; PauseReason = {3}", State, DownloadPercentage, ErrorReason, PauseReason);
        }
    }
}
