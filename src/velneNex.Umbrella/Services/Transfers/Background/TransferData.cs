using System;

namespace velneNex.Umbrella.Services.Transfers.Background
{
	/// <summary>
	/// What the background transfer service persists of a queued transfer: the native operation's
	/// id, the transfer's own id and the item it transfers.
	/// </summary>
	public class TransferData<T>
	{
		public TransferData(object nativeId, string id, DateTimeOffset enqueueDate, Uri sourceUri, T source)
		{
			NativeId = nativeId;
			Id = id;
			EnqueueDate = enqueueDate;
			SourceUri = sourceUri;
			Source = source;
		}

		/// <summary>
		/// Id of the platform's transfer operation.
		/// </summary>
		public object NativeId { get; private set; }

		public string Id { get; private set; }

		public DateTimeOffset EnqueueDate { get; private set; }

		public Uri SourceUri { get; private set; }

		public T Source { get; private set; }
	}
}
