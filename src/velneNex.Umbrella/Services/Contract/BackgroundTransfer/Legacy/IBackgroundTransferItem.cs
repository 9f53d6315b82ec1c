/*
 * Older transfer item contract in which the caller sets method, preference and content on the
 * item, then calls Enqueue to get the state stream. Cancel and Remove return IAsyncValue results,
 * and the overloads taking a scheduler are marked obsolete.
 */
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy
{
	public interface IBackgroundTransferItem
	{
		string Id { get; }

		string Uri { get; }

		/// <summary>
		/// Nullable here, unlike EnqueueDate on the newer item.
		/// </summary>
		DateTime? EnqueuedDate { get; }

		DateTime? LastUpdateDate { get; }

		string Scope { get; }

		string Method { get; set; }

		IDictionary<string, string> ExtraData { get; }

		TransferPreference TransferPreference { get; set; }

		IDictionary<string, string> Headers { get; }

		IStreamProvider UploadContent { get; set; }

		IStreamProvider DownloadContent { get; set; }

		IAsyncValue<IObservable<BackgroundTransferState>> Enqueue();

		[Obsolete("Do not specifiy scheduler")]
		IAsyncValue<IObservable<BackgroundTransferState>> Enqueue(IScheduler scheduler);

		IAsyncValue<Unit> Cancel();

		[Obsolete("Do not specifiy scheduler")]
		IAsyncValue<Unit> Cancel(IScheduler scheduler);

		IAsyncValue<Unit> Remove();

		[Obsolete("Do not specifiy scheduler")]
		IAsyncValue<Unit> Remove(IScheduler scheduler);

		void MoveDownloadedFile(string destinationFilename);
	}
}
