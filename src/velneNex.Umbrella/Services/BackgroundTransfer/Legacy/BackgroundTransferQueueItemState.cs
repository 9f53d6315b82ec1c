/*
 * Lists the states of an item in the legacy transfer queue.
 */
namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
	public enum BackgroundTransferQueueItemState
	{
		New,
		Enqueued,
		Completed,
		Canceled,
		Error,
	}
}
