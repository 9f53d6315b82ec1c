/*
 * Lists the notifications grouped under one parent notification, loading the first page from the
 * parent's group URL and then following next-page URLs through the base paging logic.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Utilities;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Content.Feed;

namespace Solridex.Presentation.Content.News
{
    public class ChildNotificationsViewModel : NotificationListViewModel
    {
        public Notification ParentNotification { get; }

        public ChildNotificationsViewModel(Notification parentNotification)
        {
            ParentNotification = parentNotification;
        }

        protected override async Task<NotificationsData> GetInitialPage(CancellationToken ct)
        {
            var groupUrl = ParentNotification.Content?.GroupUrl;
            // A parent without content or without a group URL gives no initial page and makes no
            // request.
            if (groupUrl.IsNullOrEmpty()) { return null; }

            return await this.BusinessServices().Notifications.GetNotificationsFromUrl(ct, groupUrl);
        }

        protected override async Task<NotificationsData> GetNextPage(CancellationToken ct, string url)
        {
            var page = await base.GetNextPage(ct, url);

            // A page whose next URL equals the URL just requested is dropped, so paging stops
            // instead of fetching that URL again.
            return page?.NextUrl != url ? page : null;
        }
    }
}
