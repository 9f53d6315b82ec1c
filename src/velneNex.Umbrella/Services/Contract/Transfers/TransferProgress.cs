/*
 * Immutable progress snapshot for a transfer, created through the static Create methods, which
 * turn raw byte counts into fractions via Progress. The fractions set depend on the phase: upload
 * alone while sending, upload pinned at 1 while downloading, both computed when paused, and both 1
 * when complete. On error or cancel, both are 0 and the status is -1. Null is a shared default
 * snapshot. Equality and hashing use the values in Fields, in the same way as
 * BackgroundTransferState.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Services.Contract.Transfers
{
	public class TransferProgress : IEqualityComparer<TransferProgress>
	{
		/// <summary>
		/// Shared instance with the default enum state, 0 for both percentages and a null status
		/// code.
		/// </summary>
		public static TransferProgress Null { get; } = new TransferProgress();

		private static readonly Func<TransferProgress, object[]> Fields = obj => new Object[] { obj.State, obj.DownloadPercentage, obj.UploadPercentage, obj.StatusCode, obj.WaitingReason };

		/// <summary>
		/// Returns the fraction value/target without clamping: 50 of 200 gives 0.25, and 300 of 200
		/// gives 1.5. A negative value, or a target of 0 or less, gives 0 instead of dividing.
		/// </summary>
		private static double Progress(long value, long target)
		{
			if (value >= 0 && target > 0)
			{
				return (double)value/target;
			}

			return 0;
		}

		public static TransferProgress CreateWaiting(WaitingReason reason = WaitingReason.Unknown)
		{
			return new TransferProgress
			{
				State = TransferState.Waiting,
				WaitingReason = reason,
			};
		}

		public static TransferProgress CreateUpload(long uploaded, long totalToUpload)
		{
			return new TransferProgress
			{
				State = TransferState.Transferring,
				UploadPercentage = Progress(uploaded, totalToUpload),
			};
		}

		public static TransferProgress CreateDownload(long uploaded, long? statusCode, long downloaded, long totalToDownload)
		{
			return new TransferProgress
			{
				State = TransferState.Transferring,
				UploadPercentage = 1,
				DownloadPercentage = Progress(downloaded, totalToDownload),
				StatusCode = statusCode,
			};
		}

		public static TransferProgress CreateComplete(long uploaded = 0, long? statusCode = null, long downloaded = 0)
		{
			return new TransferProgress
			{
				State = TransferState.Complete,
				StatusCode = statusCode,
				UploadPercentage = 1,
				DownloadPercentage = 1,
			};
		}

		public static TransferProgress CreatePaused(long uploaded, long totalToUpload, long? statusCode, long downloaded, long totalToDownload, PauseReason pauseReason = PauseReason.Unknown)
		{
			return new TransferProgress
			{
				State = TransferState.Paused,
				PauseReason = pauseReason,
				UploadPercentage = Progress(uploaded, totalToUpload),
				DownloadPercentage = Progress(downloaded, totalToDownload),
			};
		}

		public static TransferProgress CreateError(ErrorReason errorReason)
		{
			return new TransferProgress
			{
				State = TransferState.Error,
				ErrorReason = errorReason,
				StatusCode = -1,
				UploadPercentage = 0,
				DownloadPercentage = 0,
			};
		}

		public static TransferProgress CreateCancelled()
		{
			return new TransferProgress
			{
				State = TransferState.Cancelled,
				StatusCode = -1,
				UploadPercentage = 0,
				DownloadPercentage = 0,
			};
		}

		/// <summary>
		/// Protected internal, so code in this assembly and subclasses can create instances besides
		/// the factories.
		/// </summary>
		protected internal TransferProgress()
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
		/// A null StatusCode makes the lifted sum null, so the hash is 0.
		/// </summary>
		public override int GetHashCode()
		{
			return (StatusCode?.GetHashCode() + DownloadPercentage.GetHashCode() + UploadPercentage.GetHashCode()) ?? 0;
		}

		public override bool Equals(object obj)
		{
			return this.Equality().Equal(obj, Fields);
		}

		public bool Equals(TransferProgress x, TransferProgress y)
		{
			// Null-safe: two nulls are equal, a null x with a non-null y is not, and otherwise the
			// override decides.
			return x?.Equals((object)y) ?? y == null;
		}

		public int GetHashCode(TransferProgress obj)
		{
			return GetHashCode();
		}

        public override string ToString()
		{
			return String.Format("State = {0}; DownloadPercentage = {1}; ErrorReason = {2}; PauseReason = {3}", State, DownloadPercentage, this.ErrorReason, this.PauseReason);
        }
	}
}
