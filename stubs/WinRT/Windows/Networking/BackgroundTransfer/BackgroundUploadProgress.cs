// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.BackgroundTransfer
{
	/// <summary>How far an upload has come.</summary>
	public struct BackgroundUploadProgress
	{
		public BackgroundTransferStatus Status;
	}
}
