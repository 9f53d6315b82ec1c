/*
 * Carries the outcome of one transfer: its id, the source of type T, the enqueue time, the last
 * progress snapshot and the content object.
 */
using System;

namespace velneNex.Umbrella.Services.Contract.Transfers
{
    public class TransferResult<T>
    {
        public TransferResult(string transferId, T source, DateTimeOffset enqueuedDate, TransferProgress progress, object content)
        {
            TransferId = transferId;
            Source = source;
            FinalProgress = progress;
            Content = content;
            EnqueuedDate = enqueuedDate;
        }

        public string TransferId { get; }

        public T Source { get; }

        public DateTimeOffset EnqueuedDate { get; }

        public TransferProgress FinalProgress { get; }

        /// <summary>
        /// Reads FinalProgress on every access, so a null progress makes this throw.
        /// </summary>
        public TransferState State => FinalProgress.State;

        public object Content { get; }
    }
}
