/*
 * Presents a paged list of notifications. The constructor attaches a user command named
 * "ShowNotificationDetails" to the view model's properties. Paging fetches each next page by URL
 * through the notifications business service and stops once the base rule or the page's HasMore
 * flag ends it. Each page's feed is filtered and converted into items parented to this view model.
 * Selecting an item opens either its child notifications or its feed item content.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;

namespace Solridex.Presentation.Content.News
{
	public abstract class NotificationListViewModel : UrlPagedItemListViewModelBase<NotificationsData, ParentedNotificationItem>
	{
		protected NotificationListViewModel(ApplyToPagingAvvmBuilderDelegate applyToInnerBuilder = null) : base(applyToInnerBuilder)
		{
			Build(b => b.Properties(pb => pb
				.AttachUserCommand<ParentedNotificationItem>(
					"ShowNotificationDetails",
					(selectedNotification, ct) => ShowNotificationDetails(ct, selectedNotification))));
		}

		/// <summary>
		/// Sealed, so derived lists cannot rename the paging property.
		/// </summary>
		protected sealed override string PagingAvvmName => "Items";

		/// <summary>
		/// The command lambda passes the selected item first and the token second, so it swaps them
		/// to fit this order.
		/// </summary>
		private async Task ShowNotificationDetails(CancellationToken ct, ParentedNotificationItem selectedNotification)
		{
			if (selectedNotification.Item.HasChildNotifications) // Go to children of this notification
			{
				await this.Activities().ShowNotificationDetails(ct, selectedNotification.Item);
			}
			else // go to feeditem
			{
				await this.ShowFeedItemContent(ct, selectedNotification, true);
			}
		}

		protected override bool HasNextPage(NotificationsData page)
		{
			// Both must hold: a page with HasMore false ends paging even when the base rule would
			// go on.
			return base.HasNextPage(page) && page.HasMore;
		}

		protected override Task<NotificationsData> GetNextPage(CancellationToken ct, string url)
		{
			return this.BusinessServices().Notifications.GetNotificationsFromUrl(ct, url);
		}

		protected override async Task<ParentedNotificationItem[]> GetItemsFromPage(CancellationToken ct, NotificationsData notificationsPage, bool isInitialPage)
		{
			// Feed may be null or the page itself null; Safe() turns either into an empty
			// sequence, so an empty page yields an empty array instead of throwing. Unknown and
			// excluded types are dropped before conversion.
			var items = (notificationsPage?.Feed).Safe()
				.Where(feedItem => feedItem.Type != FeedDataType.Unknown)
				.Where(feedItem => !PresentationConstants.ExcludedNotificationItemTypes.Contains(feedItem.Type))
				.Select(feedItem => feedItem.ToNotification())
				.Trim()
				.Select(ToParentedNotificationItem)
				.ToArray();

			return items;
		}

		/// <summary>
		/// Passing this makes every item carry the list as its parent.
		/// </summary>
		private ParentedNotificationItem ToParentedNotificationItem(Notification feedItem)
		{
			return new ParentedNotificationItem(feedItem, this);
		}
	}
}
