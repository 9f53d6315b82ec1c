/*
 * Fluent setters store a page selector, a page size and a stop-on-empty-page flag on a basic
 * source builder. Each setter returns the same builder so calls can chain.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging.BasicSource
{
	public static class BasicSourceBuilderExtensions
	{
		public static IBasicSourceBuilder<TItem> Selector<TItem>(
			this IBasicSourceBuilder<TItem> builder, Func<CancellationToken, int, Task<TItem[]>> selector)
		{
			builder.PageSelector = selector;
			return builder;
		}

		public static IBasicSourceBuilder<TItem> PageSize<TItem>(this IBasicSourceBuilder<TItem> builder, int pageSize)
		{
			builder.PageSize = pageSize;
			return builder;
		}

		/// <summary>
		/// With no argument the flag becomes true. Passing false turns it off again.
		/// </summary>
		public static IBasicSourceBuilder<TItem> StopOnEmptyPageOnly<TItem>(this IBasicSourceBuilder<TItem> builder, bool stopOnEmptyPageOnly = true)
		{
			builder.ShouldStopOnEmptyPageOnly = stopOnEmptyPageOnly;
			return builder;
		}

	}
}
