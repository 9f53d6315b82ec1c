/*
 * Wraps a transfer stream to keep a shared stats object current. InQueueCount rises on subscribe
 * and falls in Finally. Failures increment CanceledCount or ErrorCount, and FinallyWithNoError
 * increments CompletedCount.
 */
using System;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.BackgroundTransfer.Legacy;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy
{
	public static class BackgroundTransferStatsExtentions
	{
		internal static IObservable<BackgroundTransferState> UpdateStats(this IObservable<BackgroundTransferState> transferSource, BackgroundTransferStats stats)
		{
			return transferSource
				.DoOnSubscribe(() => stats.InQueueCount++)
				.Do(_ => { }, ex =>
				{
					// Only CancelException counts as a cancellation; any other exception counts as
					// an error.
					if (ex is CancelException)
					{
						stats.CanceledCount++;
					}
					else
					{
						stats.ErrorCount++;
					}
				})
				.FinallyWithNoError(() => stats.CompletedCount++)
				.Finally(() => stats.InQueueCount--);
		}
	}
}
