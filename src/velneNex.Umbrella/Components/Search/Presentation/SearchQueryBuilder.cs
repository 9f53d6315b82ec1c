/*
 * Gathers the settings for one search query of a search component (items property, query delegate,
 * sticky and empty-term items, limit, auto-search flag, action lists and external triggers) and
 * turns them into a SearchQuery when Build runs. Configure everything before calling Build,
 * because the SearchQuery constructor subscribes at once and reads these properties to decide
 * which result-change triggers exist. Value stays null until Build, and dependencies added through
 * AppendBuild are built only after the query is created.
 */
namespace velneNex.Umbrella.Components.Search.Presentation
{
    using System;
    using System.Collections.Generic;
    using System.Reactive;
    using System.Reactive.Linq;
    using System.Reactive.Subjects;
    using System.Threading;
    using System.Threading.Tasks;
    using velneNex.Umbrella.Builder;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Presentation.Light;
    
    internal sealed class SearchQueryBuilder<TOwner, TResult> : ISearchQueryBuilder<TResult>
    {
        #region Private Fields

        private readonly BuilderContext<ISearchComponentBuilder<TOwner>> _context = null;
        private ISearchQuery<TResult> _value = null;

        #endregion

        public SearchQueryBuilder(ISearchComponentBuilder<TOwner> owner, SearchQueryType type)
        {
            Type = type;
            _context = new BuilderContext<ISearchComponentBuilder<TOwner>>(owner);

            // Auto search is on by default, so the query also reruns when the search term changes,
            // and in cached mode it reuses stored items only after an outside change.
            IsAutoSearchEnabled = true;
            SelectionActions = new List<Func<CancellationToken, TResult, Task>>();
            SubmitActions = new List<Func<CancellationToken, string, Task>>();
            ExternalTriggers = new List<Func<IObservable<Unit>>>();
        }

        #region Public Types

        IBuilder<IViewModelBuilder> ISearchQueryBuilder<TResult>.Owner
        {
            get
            {
                return _context.Owner;
            }
        }

        public ISearchComponentBuilder<TOwner> Owner
        {
            get
            {
                return _context.Owner;
            }
        }

        void IBuilder.AppendBuild(Action action)
        {
            _context.AppendBuildDependency(action);
        }

        public void Build()
        {
            var owner = Owner.Owner.Owner;

            // If no Items property was set, one is taken from the owning view model under a name
            // built from Type, so queries of different types use different property names.
            Items = Items ?? owner.GetProperty<TResult[]>("ViewModel_Components_Search_" + Type + "_Items");
            // Registering the query with the view model's Subscriptions ends its trigger
            // subscription when those subscriptions are disposed.
            _value = new SearchQuery<TOwner, TResult>(this).DisposeWith(Owner.Owner.Owner.Subscriptions);

            _context.BuildDependencies();
        }

        public ISearchQuery<TResult> Value
        {
            get
            {
                return _value;
            }

            set
            {
                throw new NotSupportedException("Value is read only.");
            }
        }

        #endregion

        public SearchQueryType Type { get; private set; }

        public IDynamicProperty<TResult[]> Items { get; set; }

        public Func<CancellationToken, string, Task<TResult[]>> Query { get; set; }

        public IDynamicProperty<TResult[]> StickyItems { get; set; }

        public IDynamicProperty<TResult[]> EmptyTermItems { get; set; }

        public int? Limit { get; set; }

        public bool IsAutoSearchEnabled { get; set; }

        public IList<Func<CancellationToken, TResult, Task>> SelectionActions { get; private set; }

        public IList<Func<CancellationToken, string, Task>> SubmitActions { get; set; }

        public IList<Func<IObservable<Unit>>> ExternalTriggers { get; private set; }
    }
}
