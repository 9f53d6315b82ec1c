using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Equality;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Services.Contract.BackgroundTransfer.Legacy
{
	/// <summary>
	/// Provides extensions methods to <see cref="IBackgroundTransferService"/>.
	/// </summary>
	public static class BackgroundTransferServiceExtensions
	{
		/// <summary>
		/// Gets a IAsyncValue&lt;IBackgroundTransferItemStatusObservable[]&gt;.
		/// </summary>
		/// <param name="service">Object calling the method.</param>
		/// <param name="scope">Queue's scope.</param>
		/// <param name="equalityComparer">An expression to filter queues.</param>
		/// <param name="page">Page number.</param>
		/// <param name="perPage">Number of queues per page.</param>
		/// <returns>A object of type IAsyncValue&lt;IBackgroundTransferItemStatusObservable[]&gt;.</returns>
		public static IAsyncValue<IBackgroundTransferItemStatusObservable[]> GetQueue(
			this IBackgroundTransferService service,
			string scope,
			Expression<Func<IBackgroundTransferItem, bool>> equalityComparer,
			int page,
			int perPage)
		{
			// AsyncValue supplies the cancellation token, so cancelling the value cancels the
			// underlying queue read.
			return AsyncValue.FromTask(
				async ct => await service.GetQueue(ct, scope, equalityComparer, page, perPage)
			);
		}

		/// <summary>
		/// Gets a IAsyncValue&lt;IBackgroundTransferItemStatusObservable[]&gt;.
		/// </summary>
		/// <param name="service">Object calling the method.</param>
		/// <param name="scope">Queue's scope.</param>
		/// <param name="equalityComparer">An expression to filter queues.</param>
		/// <param name="page">Page number.</param>
		/// <param name="perPage">Number of queues per page.</param>
		/// <param name="scheduler">Scheduler</param>
		/// <returns>A object of type IAsyncValue&lt;IBackgroundTransferItemStatusObservable[]&gt;.</returns>
		[Obsolete("Do not specifiy scheduler")]
		public static IAsyncValue<IBackgroundTransferItemStatusObservable[]> GetQueue(
			this IBackgroundTransferService service,
			string scope,
			Expression<Func<IBackgroundTransferItem, bool>> equalityComparer,
			int page,
			int perPage,
			IScheduler scheduler)
		{
			// The given scheduler is passed on to AsyncValue, unlike in the overloads without it.
			return AsyncValue.FromTask(
				async ct => await service.GetQueue(ct, scope, equalityComparer, page, perPage),
				scheduler
			);
		}

		/// <summary>
		/// Gets a IAsyncValue&lt;IBackgroundTransferItemStatusObservable[]&gt;.
		/// </summary>
		/// <param name="service">Object calling the method.</param>
		/// <param name="scope">Queue's scope.</param>
		/// <param name="page">Page number.</param>
		/// <param name="perPage">Number of queues per page.</param>
		/// <returns>A object of type IAsyncValue&lt;IBackgroundTransferItemStatusObservable[]&gt;.</returns>
		public static IAsyncValue<IBackgroundTransferItemStatusObservable[]> GetQueue(
			this IBackgroundTransferService service,
			string scope,
			int page,
			int perPage)
		{
			// The always-true filter lists every item in the scope, leaving only paging to limit
			// the result.
			return service.GetQueue(
				scope,
				_ => true,
				page,
				perPage
			);
		}

		/// <summary>
		/// Gets a IAsyncValue&lt;IBackgroundTransferItemStatusObservable[]&gt;.
		/// </summary>
		/// <param name="service">Object calling the method.</param>
		/// <param name="scope">Queue's scope.</param>
		/// <param name="page">Page number.</param>
		/// <param name="perPage">Number of queues per page.</param>
		/// <param name="scheduler">Scheduler.</param>
		/// <returns>A object of type IAsyncValue&lt;IBackgroundTransferItemStatusObservable[]&gt;.</returns>
		[Obsolete("Do not specifiy scheduler")]
		public static IAsyncValue<IBackgroundTransferItemStatusObservable[]> GetQueue(
			this IBackgroundTransferService service,
			string scope,
			int page,
			int perPage,
			IScheduler scheduler)
		{
			return AsyncValue.FromTask(
				async ct => await service.GetQueue(ct, scope, page, perPage)
			);
		}

		/// <summary>
		/// Gets a Task&lt;IBackgroundTransferItemStatusObservable[]&gt;.
		/// </summary>
		/// <param name="service">Object calling the method.</param>
		/// <param name="ct">Token to cancel.</param>
		/// <param name="scope">Queue's scope.</param>
		/// <param name="page">Page number.</param>
		/// <param name="perPage">Number of queues per page.</param>
		/// <returns>A object of type Task&lt;IBackgroundTransferItemStatusObservable[]&gt;.</returns>
		public static async Task<IBackgroundTransferItemStatusObservable[]> GetQueue(
			this IBackgroundTransferService service,
			CancellationToken ct,
			string scope,
			int page = 0,
			int perPage = Int32.MaxValue)
		{
			// The defaults of page 0 and Int32.MaxValue per page return the whole queue in one
			// page. The always-true filter keeps every item.
			return await service.GetQueue(ct, scope, _ => true, page, perPage);
		}

		/// <summary>
		/// Starts the background transfer service.
		/// </summary>
		/// <param name="service">Object calling the method.</param>
		/// <returns>A object of type IAsyncValue&lt;Unit&gt;</returns>
		public static IAsyncValue<Unit> Start(this IBackgroundTransferService service)
		{
			// The service call receives the token from AsyncValue, so disposing or cancelling the
			// value reaches Start.
			return AsyncValue.FromTask(async ct => await service.Start(ct, true));
		}

		/// <summary>
		/// Starts the background transfer service.
		/// </summary>
		/// <param name="service">Object calling the method.</param>
		/// <param name="scheduler">Scheduler.</param>
		/// <returns>A object of type IAsyncValue&lt;Unit&gt;</returns>
		[Obsolete("Do not specifiy scheduler")]
		public static IAsyncValue<Unit> Start(this IBackgroundTransferService service, IScheduler scheduler)
		{
			return AsyncValue.FromTask(async ct => await service.Start(ct, true));
		}

		/// <summary>
		/// Notifies that a download has change of status.
		/// </summary>
		/// <param name="service">Object calling the method.</param>
		/// <param name="scopeName">Queue's scope.</param>
		/// <returns>An IObservable&lt;Unit&gt;.</returns>
		public static IObservable<Unit> ObserveQueueChanged(this IBackgroundTransferService service, string scopeName)
		{
			// Each scope notification re-reads the whole queue, and a read still running is
			// disposed when a newer notification arrives. Ids are sorted so that a mere reordering
			// does not count as a change. Skip(1) drops the first snapshot, so the stream emits
			// only when the set of ids differs from the one before. Example: [b,a] is swallowed as
			// the baseline, [a,b] is equal after sorting and suppressed, and [a,b,c] emits one
			// Unit.
			return service.ObserveScope(scopeName)
				.SelectManyDisposePrevious(async (item, ct) => await service.GetQueue(ct, scopeName))
				.Select(items => items.Select(i => i.Item.Id).OrderBy(id => id).ToArray())
				.DistinctUntilChanged(
					new FuncEqualityComparer<string[]>((previousIds, newIds) => previousIds.SequenceEqual(newIds))
				)
				.Skip(1)
				.SelectUnit();
		}
	}
}
