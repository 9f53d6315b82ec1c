// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.Storage.Streams
{
	/// <summary>The pending store of a <see cref="DataWriter"/>: completes with the number of bytes written.</summary>
	public sealed class DataWriterStoreOperation : IAsyncOperation<uint>
	{
		private readonly IAsyncOperation<uint> _inner;

		internal DataWriterStoreOperation(IAsyncOperation<uint> inner)
		{
			_inner = inner ?? throw new ArgumentNullException(nameof(inner));
		}

		public AsyncOperationCompletedHandler<uint> Completed
		{
			get => _inner.Completed == null ? null : (AsyncOperationCompletedHandler<uint>)((_, status) => _inner.Completed(this, status));
			set => _inner.Completed = value == null ? null : (AsyncOperationCompletedHandler<uint>)((_, status) => value(this, status));
		}

		public uint Id => _inner.Id;
		public AsyncStatus Status => _inner.Status;
		public Exception ErrorCode => _inner.ErrorCode;
		public uint GetResults() => _inner.GetResults();
		public void Cancel() => _inner.Cancel();
		public void Close() => _inner.Close();
	}
}
