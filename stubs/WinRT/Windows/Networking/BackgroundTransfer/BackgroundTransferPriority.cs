// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.BackgroundTransfer
{
	public enum BackgroundTransferPriority
	{
		Default = 0,
		High = 1,
	}
}
