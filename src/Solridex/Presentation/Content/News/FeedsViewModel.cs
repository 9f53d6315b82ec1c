/*
 * Shows the news feed as a paged list of parented feed items, ten per request, and can be
 * refreshed manually from the news tab. Each next page is requested with the id of the previous
 * page's last feed as the newest id. Paging continues while the server reports more. A push
 * subscription removes items whose message was deleted.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using Solridex.Business.Contracts;
using Solridex.Presentation.Content.Feed;

namespace Solridex.Presentation.Content.News
{
    public class FeedsViewModel : PagedItemListViewModelBase<FeedsData, ParentedFeedItem>, IRefreshableNewsTabViewModel
    {
        public FeedsViewModel()
        {
            // Deleted message ids arrive as strings, so each item's message id is converted with
            // invariant culture and compared ignoring case. Items without content, data or message
            // never match.
            this.RegisterPushHandler(
                () => this.BusinessServices().Messages.ObservePublicMessageDeleted(),
                (idOfDeletedParentMessage, collection) => collection.RemoveAll(feedItem => idOfDeletedParentMessage.Equals(feedItem.Content?.Data?.Message?.Id.ToStringInvariant(), StringComparison.OrdinalIgnoreCase)));

            this.Build(
                b => b.Properties(
                    pb => pb.AttachFeedItemNavigationCommands()
                            .AttachViewActivityCommands()));
        }

        protected override string PagingAvvmName => "Items";

        public async Task ExecuteManualRefresh(CancellationToken ct)
        {
            ManualAvvmRefresh();
        }

        protected override async Task<FeedsData> GetInitialPage(CancellationToken ct)
        {
            return await this.BusinessServices().News.GetFeeds(ct, 10, newestId: null);
        }

        protected override async Task<FeedsData> GetNextPage(CancellationToken ct, FeedsData previousPage)
        {
            // An empty previous page, or a last feed without an id, yields null, which ends
            // paging.
            var nextPageUrl = previousPage?.Feeds?.LastOrDefault()?.Id;

            if (nextPageUrl.IsNullOrEmpty()) { return null; }

            return await this.BusinessServices().News.GetFeeds(ct, 10, newestId: nextPageUrl);
        }

        protected override async Task<ParentedFeedItem[]> GetItemsFromPage(CancellationToken ct, FeedsData pagedContent, bool isInitialPage)
        {
            return this.GetParentedFeedItems(pagedContent);
        }

        protected override bool HasNextPage(FeedsData page) => page.HasMore;
    }
}
