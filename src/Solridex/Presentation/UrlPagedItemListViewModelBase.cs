/*
 * Specialises the paged list base for responses that carry a next-page URL. Moving on passes that
 * URL to a subclass fetch, and a page has a successor when HasNextPageUrl reports one.
 */
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;

namespace Solridex.Presentation
{
    public abstract class UrlPagedItemListViewModelBase<TPagedData, TListItem> : PagedItemListViewModelBase<TPagedData, TListItem>
        where TPagedData : ResponseBase, IPagedResponse
        where TListItem : class
    {
        protected abstract Task<TPagedData> GetNextPage(CancellationToken ct, string url);

        protected UrlPagedItemListViewModelBase(ApplyToPagingAvvmBuilderDelegate applyToInnerBuilder = null)
            : base(applyToInnerBuilder)
        {
        }

        /// <summary>
        /// Sealed, so subclasses implement only the URL overload; the base class calls this with
        /// the stored last page.
        /// </summary>
        protected sealed override Task<TPagedData> GetNextPage(CancellationToken ct, TPagedData previousPage)
        {
            return GetNextPage(ct, previousPage.NextUrl);
        }

        protected override bool HasNextPage(TPagedData page)
        {
            return page.HasNextPageUrl();
        }
    }
}
