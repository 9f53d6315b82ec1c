namespace velneNex.Umbrella.Services.BackgroundTransfer.Legacy
{
	/// <summary>
	/// Running counts of a transfer service's transfers: queued now, and how many ended in each
	/// way.
	/// </summary>
	public class BackgroundTransferStats
	{
		public int InQueueCount { get; set; }

		public int CompletedCount { get; set; }

		public int CanceledCount { get; set; }

		public int ErrorCount { get; set; }
	}
}
