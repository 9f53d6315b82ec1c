/*
 * Assembles a paged collection from settings gathered on a builder: a page-fetching delegate, an
 * optional item limit, a required prefetch limit and a list of push streams. Build must be called
 * after these are set. It first checks the prefetch limit, then runs any dependencies appended
 * through AppendBuild. Only then does it create the PagedCollection, using the default scheduler
 * and the owner's dispatcher. The collection is tied to the owner's subscriptions, so disposing
 * the owner disposes it.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Builder;
using System.Threading.Tasks;
using System.Threading;
using velneNex.Umbrella.Extensions;
using System.Reactive.Linq;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging
{
    internal class AsyncPagedSourceBuilder<TItem> : IAsyncPagedSourceBuilder<TItem>
    {
        BuilderContext<IAsyncValueViewModelBuilder<IEnumerable<TItem>, IEnumerable<TItem>>> _context;
        public AsyncPagedSourceBuilder(IAsyncValueViewModelBuilder<IEnumerable<TItem>, IEnumerable<TItem>> builder)
        {
            this._context = velneNex.Umbrella.Builder.BuilderContext.Create(builder);
            this.Pushes = new List<IObservable<Action<IPagedCollection<TItem>>>>();
        }

        public void Build()
        {
            // Only the prefetch limit is required; a null ItemLimitValue is passed through to the
            // collection unchanged.
            if (PrefetchLimitValue.HasValue == false)
            {
                throw new ArgumentException("The PrefetchLimit directive is mandatory", "PrefetchLimit");
            }

            // Appended dependencies run before the collection exists, so an action registered
            // through AppendBuild cannot read Collection.
            this._context.BuildDependencies();

            Collection = new PagedCollection<TItem>(Schedulers.Default,
                                _context.Owner.Schedulers.Dispatcher,
                                Source,
                                Observable.Merge(Pushes),
                                ItemLimitValue,
                                PrefetchLimitValue.Value)
                                .DisposeWith(_context.Owner.Owner.Subscriptions);
        }

        public PagedCollection<TItem> Collection
        {
            get;
            private set;
        }

        public Func<CancellationToken, IPageSelector, Task<Tuple<IPageSelector, TItem[]>>> Source
        {
            get;
            set;
        }

        public int? ItemLimitValue
        {
            get;
            set;
        }

        public int? PrefetchLimitValue
        {
            get;
            set;
        }

        public IList<IObservable<Action<IPagedCollection<TItem>>>> Pushes
        {
            get;
        }


        public IAsyncValueViewModelBuilder<IEnumerable<TItem>, TItem> Owner
        {
            // Accessing Owner always throws NotSupportedException.
            get { throw new NotSupportedException(); }
        }

        public void AppendBuild(Action action)
        {
            _context.AppendBuildDependency(action);
        }
    }
}
