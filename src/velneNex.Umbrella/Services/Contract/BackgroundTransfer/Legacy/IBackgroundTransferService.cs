/*
 * Older transfer enums and a service contract that groups items by a scope string. It creates an
 * item for a scope and URI, pages through a scope's queue filtered by an expression, observes a
 * scope's items, starts processing and returns per-scope statistics.
 */
using System;
using System.Linq.Expressions;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy
{
	public enum TransferPreference
	{
		None,
		UnmeteredOnly,
		Force,
	}

	[Flags]
	public enum WaitingReason : byte
	{
		Unknown,

		WaitingForBeingEnqueue = 1 << 0,
		/// <summary>CannotDownloadMode &amp;&amp; CostlyNetwork</summary>
		WaitingForWifi = 1 << 1,
		WaitingForPower = 1 << 2,
		BatteryTooLow = 1 << 3,
		WaitingForNetwork = 1 << 4
	}

	public enum TransferState
	{
		Waiting,
		Paused,
		Transferring,
		Complete,
		WaitingRetry,
		Error,
		Completed = Complete,
		/// <summary>
		/// Completed and Pending share values with Complete and Waiting, so each pair compares
		/// equal.
		/// </summary>
		Pending = Waiting
	}

	public enum ServiceState
	{
		Stopped,

		Working,

		Paused
	}

	public interface IBackgroundTransferService
	{
		IBackgroundTransferItem Create(string scope, string uri);

		Task<IBackgroundTransferItemStatusObservable[]> GetQueue(CancellationToken ct, string scope, Expression<Func<IBackgroundTransferItem, bool>> equalityComparer, int page, int perPage);

		IObservable<IBackgroundTransferItemStatusObservable> ObserveScope(string scope);

		Task Start(CancellationToken ct, bool continuousMonitoring = true);

		IBackgroundTransferStats GetStats(string scope, IScheduler notifyPropertyChangedScheduler);
	}
}
