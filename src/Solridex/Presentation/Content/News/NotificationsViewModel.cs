/*
 * Keeps the notifications list up to date and marks its entries as read. The newest notification
 * seen in any loaded page is held in a replay subject. When the business layer reports a different
 * latest notification id, the notifications since that stored one are fetched, inserted into the
 * paged list and marked read on the server. Read-state changes for items already in the list go
 * through a second subject, whose handler replaces each matching item by id, ignoring case.
 * Leaving the view, a manual refresh and the first page load each mark notifications as read, on
 * the server, in the list or both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Equality;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Notification = Solridex.Business.Entities.Notification;
using Solridex.Business.Extensions;

namespace Solridex.Presentation.Content.News
{
	public class NotificationsViewModel : NotificationListViewModel, IRefreshableNewsTabViewModel
	{
		/// <summary>
		/// Two list items count as the same when their content ids match ignoring case, so a
		/// re-pushed notification replaces its older copy instead of being listed twice.
		/// </summary>
		private static readonly IEqualityComparer<ParentedNotificationItem> IdBasedParentedNotificationEqualityComparer = FuncEqualityComparer<ParentedNotificationItem>
			.Create(parentedNotif => parentedNotif.Item.Content.Id, StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Holds the newest notification currently in the list, by CreateDate; null until a page
		/// with notifications has been loaded, and GetMissingNotifications then refreshes the whole
		/// list.
		/// </summary>
		private readonly ReplayOneSubject<Notification> _mostRecentNotificationInListSubject;

		/// <summary>
		/// Carries read copies of list items, and its push handler swaps each copy in for the item
		/// with the same id.
		/// </summary>
		private readonly Subject<ParentedNotificationItem[]> _unreadStatusChangeNotificationsPushSubject;

		public NotificationsViewModel()
			: base((ib, parent) => ib.NoCache().RefreshCachePolicy(policy: CachePolicy.CacheFirstThenUpdateCache))
		{
			// Disposed together with the view model's subscriptions.
			_mostRecentNotificationInListSubject = new ReplayOneSubject<Notification>().DisposeWith(Subscriptions);

			RegisterIncomingNotificationsPush();
			RegisterNotificationsReadStatusUpdatePush(out _unreadStatusChangeNotificationsPushSubject);

			// On unload, notifications are marked read on the server; the visible items are also
			// swapped for read copies if any were unread.
			Build(b => b
				.Unloaded(ct => MarkAllLocalNotificationsAsRead(ct, updateNotificationsInList: true)) // Mark notifications as read when user navigates elsewhere
			);
		}

		private void RegisterIncomingNotificationsPush()
		{
			// Each pushed batch is applied one item at a time, and an existing item with a
			// matching id is removed before the new one is inserted.
			RegisterPushHandler(
				() => ObservePushedNotifications(),
				(pushedNotifications, pagedCollection) => pushedNotifications
					.ForEach(notification => pagedCollection.RemoveExistingAndInsert(notification, IdBasedParentedNotificationEqualityComparer))
			);
		}

		private void RegisterNotificationsReadStatusUpdatePush(out Subject<ParentedNotificationItem[]> unreadStatusChangeNotificationsPushSubject)
		{
			// Returned through the out parameter so the constructor can store it in the readonly
			// field; it is disposed with the subscriptions.
			unreadStatusChangeNotificationsPushSubject = new Subject<ParentedNotificationItem[]>().DisposeWith(Subscriptions);

			RegisterPushHandler(
				_unreadStatusChangeNotificationsPushSubject,
				(notifications, collection) => notifications.ForEach(notification => collection.ReplaceMatchingItem(notification, IdBasedParentedNotificationEqualityComparer))
			);
		}

		public async Task ExecuteManualRefresh(CancellationToken ct)
		{
			// List items are flipped to read locally first, and only then are the latest
			// notification and the unread count requested again.
			await MarkAllCurentNotificationsInAvvmListAsRead(ct);
			await this.BusinessServices().Notifications.GetAndUpdateLatestNotificationAndUnreadCount(ct);
		}

		/// <summary>
		/// Only items that are still unread are copied, and each read copy is wrapped with this
		/// view model as its parent; the batch may be empty.
		/// </summary>
		private async Task MarkAllCurentNotificationsInAvvmListAsRead(CancellationToken ct)
		{
			// Current notifications have been *localy* marked as read (i.e. models from previous requests). Mark them all as read in the avvm.
			var currentlyVisibleNotifications = (await GetCurrentPagingAvvmItems(ct))
				.Where(notification => !notification.Item.Content.IsRead)
				.Select(notification => new ParentedNotificationItem(notification.Item.GetAsReadNotification(), this))
				.ToArray();

			// Sending the batch through the subject lets the registered push handler apply the
			// replacements to the paged collection.
			_unreadStatusChangeNotificationsPushSubject.OnNext(currentlyVisibleNotifications);
		}

		public async Task MarkAllLocalNotificationsAsRead(CancellationToken ct, bool updateNotificationsInList = false)
		{
			bool hadUnreadNotifications = await this.BusinessServices().Notifications.SafeMarkAllNotificationsAsRead(ct, updateNotificationsInListAndUnreadCount: true);

			// The list is touched only when the server call reports that something was unread and
			// the caller asked for it; Unloaded asks, the default does not.
			if (hadUnreadNotifications && updateNotificationsInList)
				await MarkAllCurentNotificationsInAvvmListAsRead(ct);
		}

		private IObservable<ParentedNotificationItem[]> ObservePushedNotifications()
		{
			// Skip(1) drops the first value the source emits, so only later changes of the latest
			// id trigger a fetch. Repeats of the same id, compared ignoring case, are dropped too.
			return this.BusinessServices().Notifications
				.GetAndObserveLatestNotificationId()
				.Skip(1)
				.Trim()
				.DistinctUntilChanged(StringComparer.OrdinalIgnoreCase)
				.SelectManyDisposePrevious((latestNotificationId, ct) => GetMissingNotifications(ct, latestNotificationId, _mostRecentNotificationInListSubject))
				.Where(notificationsToPush => notificationsToPush.Length != 0); // Empty arrays will not be forwarded
		}

		private async Task<ParentedNotificationItem[]> GetMissingNotifications(CancellationToken ct, string latestNotificationId, IObservable<Notification> mostRecentNotificationInListObservable)
		{
			// Once a value has been replayed, this completes at once with the newest notification
			// in the list.
			var mostRecentNotification = await mostRecentNotificationInListObservable.FirstAsync(ct);

			var mostRecentNotificationId = mostRecentNotification?.Content?.Id;

			// Without a known newest notification there is no anchor for a since-query, so the
			// whole list is reloaded and nothing is pushed.
			if (mostRecentNotificationId.IsNullOrEmpty())
			{
				ManualAvvmRefresh();
				return new ParentedNotificationItem[0];
			}

			// The list already holds the reported latest notification, so there is nothing to
			// fetch.
			if (mostRecentNotificationId.Equals(latestNotificationId))
				return new ParentedNotificationItem[0];

			var notificationsPages = await this.BusinessServices().Notifications.GetNotificationsSince(ct, mostRecentNotificationId);

			// Pages are converted concurrently as non-initial pages; each conversion can also
			// advance the stored newest notification.
			var notificationSinceLastRefresh = (await Task.WhenAll(notificationsPages.Select(notificationsPage => GetItemsFromPage(ct, notificationsPage, false)))).ToArray();

			// Task.WhenAll keeps the input order, so flattening yields items in the order the
			// pages were returned.
			var notificationsToPush = notificationSinceLastRefresh.SelectMany(parentedNotif => parentedNotif).ToArray();

			// Marks read on the server only; list items and the unread count are not updated by
			// this call.
			if (notificationsToPush.Length > 0)
				await this.BusinessServices().Notifications.SafeMarkAllNotificationsAsRead(ct, updateNotificationsInListAndUnreadCount: false);

			return notificationsToPush;
		}

		protected override async Task<NotificationsData> GetInitialPage(CancellationToken ct)
		{
			var notificationsResult = await this.BusinessServices().Notifications.GetNotifications(ct);

			// Marking happens after the page is fetched, so the returned items still carry their
			// earlier unread state.
			if (await this.BusinessServices().Notifications.GetHasUnreadNotifications(ct))
				await this.BusinessServices().Notifications.SafeMarkAllNotificationsAsRead(ct, updateNotificationsInListAndUnreadCount: false);

			return notificationsResult;
		}

		protected override async Task<ParentedNotificationItem[]> GetItemsFromPage(CancellationToken ct, NotificationsData notificationsPage, bool isInitialPage)
		{
			var parentedNotifications = await base.GetItemsFromPage(ct, notificationsPage, isInitialPage);

			Notification[] notifications = parentedNotifications.Select(p => p.Item).ToArray();

			// Every converted page, whether initial or pushed, can move the stored newest
			// notification forward.
			await UpdateLatestReceivedNotification(ct, notifications);

			return parentedNotifications;
		}

		private async Task UpdateLatestReceivedNotification(CancellationToken ct, params Notification[] notifications)
		{
			// Empty pages leave the stored newest notification unchanged.
			if (notifications.Safe().Empty())
				return;

			var currentLatestNotification = await _mostRecentNotificationInListSubject.FirstAsync(ct);

			// Items without content sort as MinValue and end up last; for example, dates 10:00,
			// 12:00 and 11:00 pick the 12:00 one.
			var mostRecentNotificationInResponse = notifications
				.OrderByDescending(notification => notification.Content?.CreateDate ?? DateTimeOffset.MinValue)
				.FirstOrDefault();

			UpdateLatestReceivedNotification(currentLatestNotification, mostRecentNotificationInResponse);
		}

		private void UpdateLatestReceivedNotification(Notification currentLatestNotification, Notification mostRecentNotificationInResponse)
		{
			// With no stored id, the first valid candidate is taken whatever its date. Otherwise
			// it needs a strictly later CreateDate: stored 12:00 against a 12:00 candidate keeps
			// the stored one, while a 12:05 candidate replaces it.
			var currentLatestNotificationId = currentLatestNotification?.Content?.Id;

			// Candidates with no content or a blank id are ignored, so any stored value has an id
			// that GetMissingNotifications can query from.
			if (mostRecentNotificationInResponse?.Content == null || mostRecentNotificationInResponse.Content.Id.IsNullOrWhiteSpace())
				return;
			// The response is newer than the currently known latest notification
			else if (currentLatestNotificationId.HasValue() && mostRecentNotificationInResponse.Content.CreateDate > (currentLatestNotification?.Content?.CreateDate ?? DateTimeOffset.MinValue))
				_mostRecentNotificationInListSubject.OnNext(mostRecentNotificationInResponse);
			// First result found, if mostRecentNotification is null
			else if (!currentLatestNotificationId.HasValue())
				_mostRecentNotificationInListSubject.OnNext(mostRecentNotificationInResponse);
		}
	}
}
