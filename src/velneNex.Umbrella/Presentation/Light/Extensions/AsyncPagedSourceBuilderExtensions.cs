using System;
using System.Reactive.Linq;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
    /// <summary>
    /// Fluent setters for paged sources; each returns the same builder so calls can be chained.
    /// </summary>
    public static class AsyncPagedSourceBuilderExtensions
    {
        /// <summary>
        /// Sets the method to delegate the item loading to
        /// </summary>
        /// <typeparam name="TItem">Type of item in the collection</typeparam>
        /// <param name="builder">Current builder</param>
        /// <param name="selector">Method to call for loading items</param>
        /// <returns>The underlying builder</returns>
        public static IAsyncPagedSourceBuilder<TItem> Source<TItem>(this IAsyncPagedSourceBuilder<TItem> builder, Func<System.Threading.CancellationToken, IPageSelector, System.Threading.Tasks.Task<Tuple<IPageSelector, TItem[]>>> selector)
        {
            builder.Source = selector;
            return builder;
        }

        /// <summary>
        /// Sets an absolute hard cap on the number of items loaded for the source
        /// </summary>
        /// <typeparam name="TItem">Type of item of the collection to build</typeparam>
        /// <param name="builder">Current builder</param>
        /// <param name="itemLimit">Max number of items to load</param>
        /// <returns>The underlying builder</returns>
        public static IAsyncPagedSourceBuilder<TItem> ItemLimit<TItem>(this IAsyncPagedSourceBuilder<TItem> builder, int itemLimit)
        {
            // The value is stored as given; these setters do not validate negative or zero limits.
            builder.ItemLimitValue = itemLimit;
            return builder;
        }

        /// <summary>
        /// Sets the number of items to pre-load after the user reach the last item already loaded.
        /// </summary>
        /// <typeparam name="TItem">Type of item of the collection to build</typeparam>
        /// <param name="builder">Current builder</param>
        /// <param name="prefetchLimit">Number of items to prefetch</param>
        /// <returns>The underlying builder</returns>
        public static IAsyncPagedSourceBuilder<TItem> PrefetchLimit<TItem>(this IAsyncPagedSourceBuilder<TItem> builder, int prefetchLimit)
        {
            builder.PrefetchLimitValue = prefetchLimit;
            return builder;
        }

        /// <summary>
        /// Add an update trigger (push-based)
        /// </summary>
        /// <typeparam name="TItem">Type of item of the collection to build</typeparam>
        /// <typeparam name="TUpdate">Type of the push payload</typeparam>
        /// <param name="builder"></param>
        /// <param name="updateTrigger"></param>
        /// <param name="updater"></param>
        /// <returns></returns>
        public static IAsyncPagedSourceBuilder<TItem> WithPush<TItem, TUpdate>(this IAsyncPagedSourceBuilder<TItem> builder, IObservable<TUpdate> updateTrigger, Action<TUpdate, IPagedCollection<TItem>> updater)
        {
            // Every update is bound to the updater now, so the pushed action only needs the
            // collection; multiple pushes accumulate.
            builder.Pushes.Add(updateTrigger
                                   .Select(update => updater.CurryFirst(update)));

            return builder;
        }
    }


}
