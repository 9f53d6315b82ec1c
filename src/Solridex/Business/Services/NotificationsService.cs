/*
 * Keeps the signed-in user's notifications and two observable values: the unread count and the
 * latest notification id. Each read first resolves the current user and the session token, then
 * calls the repository provider, mostly through ExecuteNoCache so the server is asked again.
 * GetNotifications and the polling method push the server's unread total into the count.
 * SafeMarkAllNotificationsAsRead can reset the count to zero, and a signed-out poll sets it to
 * zero. Observers receive the current value on subscription and then each change.
 */
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Services.Contract.Settings;

namespace Solridex.Business.Services
{
    /// <summary>
    /// The notifications of the signed-in user, with the unread count and the id of the latest
    /// notification that the polling service refreshes and the menu and news pages observe.
    /// </summary>
    public class NotificationsService : INotificationsService
    {
        /// <summary>
        /// What the polling asks for: the unread total and the newest item only.
        /// </summary>
        private static readonly string[] LatestNotificationFields = { "unreadTotal", "feed" };

        /// <summary>
        /// Set once in the constructor. The constructor rejects null for each dependency through
        /// Validation().NotNull.
        /// </summary>
        private readonly IRepositoryProvider _repositoryProvider;
        private readonly IAuthenticationService _authenticationService;
        private readonly ISettingsService<string> _settingsService;

        /// <summary>
        /// BehaviorSubject replays its last value, so a page that subscribes late still gets the
        /// count, starting at 0.
        /// </summary>
        private readonly BehaviorSubject<int> _unreadNotificationsCount = new BehaviorSubject<int>(0);
        /// <summary>
        /// Starts as null. It only ever moves to non-empty ids afterwards.
        /// </summary>
        private readonly BehaviorSubject<string> _latestNotificationId = new BehaviorSubject<string>(null);

        public NotificationsService(IRepositoryProvider repositoryProvider, IAuthenticationService authenticationService, ISettingsService<string> settingsService)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _authenticationService = authenticationService.Validation().NotNull("authenticationService");
            _settingsService = settingsService.Validation().NotNull("settingsService");
        }

        public async Task<NotificationsData> GetNotifications(CancellationToken ct)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            var token = await _settingsService.GetSessionToken(ct);

            // The first page is always fresh: the list is refreshed by pulling it again. Its unread
            // total is the current count.
            var notifications = await _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetNotifications(ct2, user.SafeUsername, token));
            if (notifications != null)
            {
                // A negative total from the server is shown as 0, for example -1 becomes 0.
                _unreadNotificationsCount.OnNext(Math.Max(notifications.UnreadTotal, 0));
            }

            return notifications;
        }

        public async Task<NotificationsData[]> GetNotificationsSince(CancellationToken ct, string latestReceivedNotificationId)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            var token = await _settingsService.GetSessionToken(ct);

            // Everything newer than the given notification, following the pages while the server
            // says there are more.
            var firstPage = await _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetNotifications(ct2, user.SafeUsername, token, oldestId: latestReceivedNotificationId));
            // A null answer ends here with an empty array, so callers never get null.
            if (firstPage == null)
            {
                return new NotificationsData[0];
            }

            // Later pages are fetched by the url each page carries, also without cache. HasMore is
            // passed to GetAllPages as an extra paging predicate.
            return await firstPage.GetAllPages(
                ct,
                (ct2, url) => _repositoryProvider.ExecuteNoCache(ct2, (ct3, repository) => repository.GetNotificationsFromUrl(ct3, url)),
                page => page.HasMore);
        }

        /// <summary>
        /// Unlike the reads above, this one is not wrapped in ExecuteNoCache and does not touch the
        /// unread count.
        /// </summary>
        public Task<NotificationsData> GetNotificationsFromUrl(CancellationToken ct, string url)
        {
            return _repositoryProvider.GetNotificationsFromUrl(ct, url);
        }

        public async Task<NotificationsData> GetNotificationsByIds(CancellationToken ct, int? limit = null, params string[] childNotificationsIds)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            var token = await _settingsService.GetSessionToken(ct);

            // Fetches specific notifications by event id, optionally limited. It leaves the
            // observed count and latest id unchanged.
            return await _repositoryProvider.GetNotifications(ct, user.SafeUsername, token, limit: limit, eventIds: childNotificationsIds);
        }

        public async Task GetAndUpdateLatestNotificationAndUnreadCount(CancellationToken ct)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            if (user == null)
            {
                // Signed out: nothing is unread.
                _unreadNotificationsCount.OnNext(0);
                return;
            }

            var token = await _settingsService.GetSessionToken(ct);
            // Only the unread total and a single feed item are requested, which keeps each poll
            // small.
            var latest = await _repositoryProvider.ExecuteNoCache(ct, (ct2, repository) => repository.GetNotifications(ct2, user.SafeUsername, token, fields: LatestNotificationFields, limit: 1));
            if (latest == null)
            {
                // A null answer leaves both observed values as they were.
                return;
            }

            _unreadNotificationsCount.OnNext(Math.Max(latest.UnreadTotal, 0));

            // An empty or missing feed leaves the previous latest id in place rather than clearing
            // it.
            var latestId = latest.Feed.Safe().FirstOrDefault()?.Id;
            if (latestId.HasValue())
            {
                _latestNotificationId.OnNext(latestId);
            }
        }

        public async Task<bool> SafeMarkAllNotificationsAsRead(CancellationToken ct, bool updateNotificationsInListAndUnreadCount = false)
        {
            try
            {
                // Read before the server call, so the result tells whether anything was unread
                // according to the local count, not the server.
                var hadUnreadNotifications = _unreadNotificationsCount.Value > 0;

                // Not cancelled with the caller: the list marks them read as it goes away.
                var user = await _authenticationService.GetCurrentUser(CancellationToken.None);
                if (user == null)
                {
                    return false;
                }

                var token = await _settingsService.GetSessionToken(CancellationToken.None);
                // Every step uses CancellationToken.None, so the call completes even if the
                // caller's token is cancelled.
                var result = await _repositoryProvider.MarkNotificationsAsRead(CancellationToken.None, user.SafeUsername, token);
                // A null result counts as success. Only an explicit error returns false.
                if (result != null && result.IsError)
                {
                    return false;
                }

                // Without this flag the observed count stays as it was until the next poll.
                if (updateNotificationsInListAndUnreadCount)
                {
                    _unreadNotificationsCount.OnNext(0);
                }

                return hadUnreadNotifications;
            }
            catch (Exception e)
            {
                this.Log().ErrorIfEnabled(() => "Could not mark the notifications as read", e);
                // Any failure, including one from GetCurrentUser, is logged and reported as false
                // instead of thrown.
                return false;
            }
        }

        public IObservable<int> GetAndObserveUnreadNotificationsCount()
        {
            // AsObservable hides the subject, so subscribers cannot push values of their own.
            return _unreadNotificationsCount.AsObservable();
        }

        public IObservable<string> GetAndObserveLatestNotificationId()
        {
            return _latestNotificationId.AsObservable();
        }
    }
}
