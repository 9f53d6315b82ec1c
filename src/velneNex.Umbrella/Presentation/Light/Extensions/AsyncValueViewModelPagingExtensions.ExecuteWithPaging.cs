using System;
using System.Collections.Generic;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.Paging;

namespace velneNex.Umbrella.Presentation.Light.Extensions
{
    public static partial class AsyncValueViewModelPagingExtensions
    {
        /// <summary>
        /// Makes the view model's value a paged collection view: the paging builder configures
        /// the page source and the view, each fetch (or refresh) builds the view (a new one unless
        /// KeepCollectionOnRefresh is set) and loads its initial page, and the value is the view
        /// itself, which then loads further pages on demand. Each newly created view is published
        /// on <see cref="NewPagedViewModels"/> unless its GlobalExecutionNotification is off.
        /// </summary>
        public static IAsyncValueViewModelBuilder<IEnumerable<TItem>, TResult> ExecuteWithPaging<TItem, TResult>(
            this IAsyncValueViewModelBuilder<IEnumerable<TItem>, TResult> builder,
            Action<IAsyncPagedCollectionBuilder<IEnumerable<TItem>, TItem, TResult>> pagingBuilder)
            where TItem : class
        {
            var collectionBuilder = new AsyncPagedCollectionBuilder<TItem, TResult>(builder, view => _registeredPagedViewModels.OnNext(view));

            pagingBuilder(collectionBuilder);

            builder.AsyncValueFactory = _ => collectionBuilder.Build().InitialAsyncValue;

            return builder;
        }
    }
}
