using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface INotificationsService {
        /// <summary>
        /// First page; later pages come through GetNotificationsFromUrl.
        /// </summary>
        Task<NotificationsData> GetNotifications(CancellationToken ct);
        Task<NotificationsData[]> GetNotificationsSince(CancellationToken ct, string latestReceivedNotificationId);
        Task<NotificationsData> GetNotificationsFromUrl(CancellationToken ct, string url);
        /// <summary>
        /// Limit and ids are both optional; params lets ids be listed inline.
        /// </summary>
        Task<NotificationsData> GetNotificationsByIds(CancellationToken ct, int? limit = null, params string[] childNotificationsIds);
        Task GetAndUpdateLatestNotificationAndUnreadCount(CancellationToken ct);
        /// <summary>
        /// Tells the server all notifications are read, and returns whether there were unread
        /// ones (false on failure instead of throwing). updateNotificationsInListAndUnreadCount
        /// also sets the local unread count to 0.
        /// </summary>
        Task<bool> SafeMarkAllNotificationsAsRead(CancellationToken ct, bool updateNotificationsInListAndUnreadCount = false);
        /// <summary>
        /// Emits the current count first, then each change.
        /// </summary>
        IObservable<int> GetAndObserveUnreadNotificationsCount();
        IObservable<string> GetAndObserveLatestNotificationId();
    }
}
