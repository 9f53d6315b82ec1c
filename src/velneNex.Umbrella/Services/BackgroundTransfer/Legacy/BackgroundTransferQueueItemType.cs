/*
 * Tells whether a legacy transfer queue item downloads or uploads.
 */
namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
	public enum BackgroundTransferQueueItemType
	{
		Download,
		Upload,
	}
}
