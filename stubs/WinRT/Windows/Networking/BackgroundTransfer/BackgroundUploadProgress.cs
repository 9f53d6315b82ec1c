// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.BackgroundTransfer
{
	/// <summary>How far an upload has come.</summary>
	public struct BackgroundUploadProgress
	{
		public ulong BytesReceived;
		public ulong BytesSent;
		public ulong TotalBytesToReceive;
		public ulong TotalBytesToSend;
		public BackgroundTransferStatus Status;
		public bool HasResponseChanged;
		public bool HasRestarted;
	}
}
