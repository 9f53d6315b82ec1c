/*
 * Lets paging start from a Task of the first page. It awaits that page and hands it, with the
 * fetch delegate and stop predicates, to the synchronous-start GetAllPages overload.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;

namespace Solridex.Business.Extensions
{
	public static class PagedResponseTaskExtensions
	{
		/// <summary>
		/// <see cref="PagedResponseExtensions.GetAllPages{TPagedResponse}"/> from a first page
		/// still being fetched.
		/// </summary>
		public static async Task<TPagedResponse[]> GetAllPages<TPagedResponse>(this Task<TPagedResponse> initialPage, CancellationToken ct,
			Func<CancellationToken, string, Task<TPagedResponse>> executeFetch,
			params Predicate<TPagedResponse>[] additionalPagingStopPredicates)
			where TPagedResponse : IPagedResponse
		{
			// An exception from the first fetch surfaces here before any paging starts.
			var firstPage = await initialPage;
			return await firstPage.GetAllPages(ct, executeFetch, additionalPagingStopPredicates);
		}
	}
}
