/*
 * Connects an async value view model that yields items to a linearly paged collection. The view
 * model's execute step starts or resets the collection, then waits until fetching stops and
 * returns the collection's current items. Emptiness is read from the collection itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using velneNex.Umbrella.Builder;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
	public static class AsyncValueViewModelLinearPagingExtensions
	{
		public static IAsyncValueViewModelBuilder<IEnumerable<TItem>, IEnumerable<TItem>> ExecutePagedLinear<TItem>(
				this IAsyncValueViewModelBuilder<IEnumerable<TItem>, IEnumerable<TItem>> owner,
				Func<IAsyncPagedSourceBuilder<TItem>, IAsyncPagedSourceBuilder<TItem>> pagingHandler)
				where TItem : class
		{
			// The "PagedSource" key means the execute handler and the Build step are registered
			// only on the first call. Later calls just reconfigure the same builder.
			var builder = owner.GetOrCreateBuilder("PagedSource", () =>
			{
				var newBuilder = new AsyncPagedSourceBuilder<TItem>(owner);

				// This captured flag makes the first execution only request a page. Every later
				// execution clears the collection instead, using the token.
				var isFirstExecute = true;
				owner
					.Execute(async ct =>
					{
						if (isFirstExecute)
						{
							isFirstExecute = false;
							newBuilder.Collection.FetchNewPage();
						}
						else
						{
							await newBuilder.Collection.ClearAsync(ct);
						}

						// Resolves on the first moment the collection reports that it is not
						// fetching, and then yields the collection's items as a sequence.
						return await newBuilder.Collection
							.ObserveFetching()
							.WhereFalse()
							.Select(f => newBuilder.Collection.AsEnumerable())
							.FirstAsync(ct);
					})
					.IsEmptySelector(items => newBuilder.Collection.IsEmpty);
				owner.AppendBuild(newBuilder.Build);
				return newBuilder;
			});

			pagingHandler(builder);

			return owner;
		}
	}
}
