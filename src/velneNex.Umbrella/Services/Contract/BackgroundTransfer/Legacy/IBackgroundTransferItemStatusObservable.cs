/*
 * State stream of a legacy transfer that also carries the item it reports on.
 */
using System;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy
{
	public interface IBackgroundTransferItemStatusObservable : IObservable<BackgroundTransferState>
	{
		IBackgroundTransferItem Item { get; }
	}
}
