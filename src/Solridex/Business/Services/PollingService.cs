using System;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Concurrency;

namespace Solridex.Business.Services
{
    /// <summary>
    /// Provides polling for various website actions
    /// </summary>
    public class PollingService : IPollingService
    {
        private static readonly TimeSpan LatestNotificationAndUnreadCountRefreshInterval = TimeSpan.FromMinutes(2);
        private readonly INotificationsService _notificationsService;

        /// <summary>
        /// Initializes a new instance of the <see cref="PollingService"/> class.
        /// </summary>
        /// <param name="notificationsService">The notification service.</param>
        public PollingService(INotificationsService notificationsService)
        {
            _notificationsService = notificationsService.Validation().NotNull("notificationsService");
        }

        /// <summary>
        /// Call this method at app initialization to start polling for various actions.
        /// Dispose of this <see cref="IDisposable"/> to stop polling
        /// </summary>
        public IDisposable InitializePolling()
        {
            return Observable.Interval(LatestNotificationAndUnreadCountRefreshInterval, Schedulers.Default).SelectUnit()
                .StartWithUnit(Schedulers.Default).SelectManyDisposePrevious(
                    (_, ct) => RefreshLatestNotificationAndUnreadCount(ct))
                .Subscribe(_ => { },
                    e => { this.Log().ErrorIfEnabled(() => "Error during auto refresh for latest notification and unread count", e); });
        }

        private async Task RefreshLatestNotificationAndUnreadCount(CancellationToken ct)
        {
            // Update the latest notification and unread count for auto refresh
            await _notificationsService.GetAndUpdateLatestNotificationAndUnreadCount(ct);
        }
    }
}
