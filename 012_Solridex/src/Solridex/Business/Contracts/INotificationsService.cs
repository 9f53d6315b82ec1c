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
        /// Returns false on failure instead of throwing; updateLocalOnly skips the server call.
        /// </summary>
        Task<bool> SafeMarkAllNotificationsAsRead(CancellationToken ct, bool updateLocalOnly = false);
        /// <summary>
        /// Emits the current count first, then each change.
        /// </summary>
        IObservable<int> GetAndObserveUnreadNotificationsCount();
        IObservable<string> GetAndObserveLatestNotificationId();
    }
}
