/*
 * Follows NextUrl links through paged responses, gathering every fetched page into one array.
 * HasNextPageUrl is the shared loop test, and it also returns false for a null page. The two
 * paging methods differ only in what their predicates see: the latest page, or all pages gathered
 * so far. Each predicate must return true for paging to go on, so it acts as a condition to
 * continue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;

namespace Solridex.Business.Extensions
{
    public static class PagedResponseExtensions
    {
        public static bool HasNextPageUrl(this IPagedResponse pagedResponse)
        {
            // A NextUrl that is blank after trimming counts as no further page.
            return pagedResponse != null && pagedResponse.NextUrl.HasValueTrimmed();
        }

        public static async Task<TPagedResponse[]> GetAllPages<TPagedResponse>(this TPagedResponse initialPage, CancellationToken ct,
            Func<CancellationToken, string, Task<TPagedResponse>> executeFetch,
            params Predicate<TPagedResponse>[] additionalPagingStopPredicates)
            where TPagedResponse : IPagedResponse
        {
            // The initial page is always the first element, even if it has no next link.
            var responses = new List<TPagedResponse> { initialPage };
            var previousResponse = initialPage;

            // With no predicates, All is true, so paging stops only at a page without a NextUrl.
            // For example, page 1 links to page 2 and page 2 has none, which yields two pages.
            while (previousResponse.HasNextPageUrl() && additionalPagingStopPredicates.All(predicate => predicate(previousResponse)))
            {
                // The fetch receives the previous page's NextUrl, so pages come back in link
                // order.
                var thisResponse = await executeFetch(ct, previousResponse.NextUrl);
                responses.Add(thisResponse);
                previousResponse = thisResponse;
            }

            return responses.ToArray();
        }

        public static async Task<TPagedResponse[]> GetPagesUntil<TPagedResponse>(this TPagedResponse initialPage, CancellationToken ct,
            Func<CancellationToken, string, Task<TPagedResponse>> executeFetch, 
            params Predicate<IEnumerable<TPagedResponse>>[] additionalPagingStopPredicates)
            where TPagedResponse : IPagedResponse
        {
            var responses = new List<TPagedResponse> { initialPage };
            var previousResponse = initialPage;

            // Each predicate sees the whole list so far, so it can stop paging on a running total
            // such as a count of pages or items.
            while (previousResponse.HasNextPageUrl() && additionalPagingStopPredicates.All(p => p(responses)))
            {
                var thisResponse = await executeFetch(ct, previousResponse.NextUrl);
                responses.Add(thisResponse);
                previousResponse = thisResponse;
            }

            return responses.ToArray();
        }
    }
}
