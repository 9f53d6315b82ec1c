/*
 * Creates one basic paging source for an async paged source builder and passes it to a caller
 * callback for configuration. It returns the owner so that calls can chain.
 */
using System;
using velneNex.Umbrella.Builder;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging.BasicSource
{
	public static class AsyncPagedSourceBuilderExtensionsBasicBuilder
	{
		public static IAsyncPagedSourceBuilder<TItem> BasicSource<TItem>(
				this IAsyncPagedSourceBuilder<TItem> owner, Func<IBasicSourceBuilder<TItem>, IBasicSourceBuilder<TItem>> pagingHandler)
		{
			// The "BasicSource" key means repeated calls reuse one builder. Its Build step is
			// appended to the owner only on the first call.
			var builder = owner.GetOrCreateBuilder("BasicSource", () =>
			{
				var newBuilder = new BasicSourceBuilder<TItem>(owner);
				owner.AppendBuild(newBuilder.Build);
				return newBuilder;
			});

			pagingHandler(builder);

			return owner;
		}
	}
}
