using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;

namespace Solridex.Business.Extensions
{
	public static class NotificationsServiceExtensions
	{
        /// <summary>
        /// Gets a value indicating if there are unread notifications as an update stream ignoring repeated values
        /// </summary>
        /// <param name="notificationsService">The notificationsService.</param>
        /// <returns>IObservable that emits a boolean indicating if there are unread notifications</returns>
        public static IObservable<bool> GetAndObserveHasUnreadNotifications(this INotificationsService notificationsService)
        {
            // The result emits only when the state flips between none and some unread, not on
            // every change of the count.
            return notificationsService.GetAndObserveUnreadNotificationsCount().Select(unreadCount => unreadCount > 0).DistinctUntilChanged();
        }

        /// <summary>
        /// Gets a value indicating if there are unread notifications, asynchronously.
        /// </summary>
        /// <param name="notificationsService">The notificationsService.</param>
        /// <param name="ct">The cancellation Token.</param>
        /// <returns>Task that emits a boolean indicating if there are unread notifications</returns>
        public static Task<bool> GetHasUnreadNotifications(this INotificationsService notificationsService, CancellationToken ct)
        {
	        // This resolves with the current state from the first emission.
	        return notificationsService.GetAndObserveHasUnreadNotifications().FirstAsync(ct);
        }
	}
}
