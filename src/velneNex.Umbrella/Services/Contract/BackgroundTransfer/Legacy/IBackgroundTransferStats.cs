/*
 * Per-scope counts of queued, failed, completed and canceled legacy transfers, with property
 * change notification.
 */
using System.ComponentModel;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy
{
	public interface IBackgroundTransferStats : INotifyPropertyChanged
	{
		int InQueueCount { get; }

		int ErrorCount { get; }

		int CompletedCount { get; }

		int CanceledCount { get; }
	}
}
