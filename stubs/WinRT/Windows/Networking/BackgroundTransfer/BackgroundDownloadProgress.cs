// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.BackgroundTransfer
{
	/// <summary>How far a download has come.</summary>
	public struct BackgroundDownloadProgress
	{
		public ulong BytesReceived;
		public ulong TotalBytesToReceive;
		public BackgroundTransferStatus Status;
	}
}
