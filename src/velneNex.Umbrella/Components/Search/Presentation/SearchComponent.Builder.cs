/*
 * Builds a SearchComponent for a view model. The constructor sets defaults and registers the
 * submit, select-suggestion and select-result commands, plus an async value view model that runs
 * the suggestion and result queries together. Build then fills any unset query or term, runs the
 * appended build dependencies, publishes the component and seeds the search term in the
 * background. Queries and action lists are read only when triggers fire or commands run, so
 * callers can configure them between construction and Build. Each finished search is also pushed
 * into a replay-one subject that starts with an empty result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella.Builder;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Patterns.Sources;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Web.Query.Cache;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Components.Search.Presentation
{
    internal sealed class SearchComponentBuilder<T> : ISearchComponentBuilder<T>
    {
        /// <summary>
        /// Name of the view-model property used as the search term when no SearchTerm was assigned
        /// before Build.
        /// </summary>
        public const string DefaultSearchTermPropertyName = "ViewModel_Components_Search_SearchTerm";

        public const string SelectSuggestionPropertyName = "ViewModel_Components_Search_SelectSuggestion";
        public const string SelectResultPropertyName = "ViewModel_Components_Search_SelectResult";
        public const string SubmitPropertyName = "ViewModel_Components_Search_Submit";

        public const string ResultsAvvmName = "ViewModel_Components_Search_ResultsAvvm";

        /// <summary>
        /// Holds only the latest search results, so a new subscriber immediately gets the most
        /// recent search or the empty seed.
        /// </summary>
        private readonly ReplayOneSubject<SearchComponentResultsViewModel> _results;

        private readonly IDynamicProperty<SearchComponent> _componentTargetProperty;

        private readonly BuilderContext<IViewModelBuilder> _context;

        public SearchComponentBuilder(IDynamicProperty<SearchComponent> componentTargetProperty, IViewModelBuilder owner)
        {
            _componentTargetProperty = componentTargetProperty;

            _context = new BuilderContext<IViewModelBuilder>(owner);

            // Tied to the owning view model's subscriptions, so the subject is disposed together
            // with the view model.
            _results = new ReplayOneSubject<SearchComponentResultsViewModel>(Schedulers.Default).DisposeWith(owner.Owner.Subscriptions);
            // The seed uses an empty term and empty arrays rather than nulls, so ResultSelector
            // can read SearchTerm.Length and the collections on it safely.
            _results.OnNext(new SearchComponentResultsViewModel { SearchTerm = string.Empty, Results = new object[0], Suggestions = new string[0] });

            SearchTermUpdateMinDelay = TimeSpan.FromMilliseconds(250);
            SearchTermUpdateMinCharacters = 3;
            SelectSuggestionActions = new List<Func<CancellationToken, string, Task>>();
            SelectResultActions = new List<Func<CancellationToken, T, Task>>();
            // SubmitActions must exist before GetResultsAvvm runs, because that method adds a
            // fetch action to this list.
            SubmitActions = new List<Func<CancellationToken, string, Task>>();
                    
            // Each command handler reads its action list when it runs, so actions added after
            // construction still take part.
            _submit = GetSubmitCommand();
            _resultsAvvm = GetResultsAvvm();
            _selectSuggestion = GetSelectSuggestionCommand();
            _selectResult = GetSelectResultCommand();
        }

        private IDynamicProperty<ICommand> _submit;
        private IDynamicProperty<ICommand> _selectSuggestion;
        private IDynamicProperty<ICommand> _selectResult;
        private IAsyncValueViewModel<SearchComponentResultsViewModel> _resultsAvvm;

        public void AppendBuild(Action action)
        {
            _context.AppendBuildDependency(action);
        }

        public void Build()
        {
            var viewModel = Owner.Owner;

            // Each default applies only when the caller left the member null, so values set before
            // Build are kept.
            SearchTerm = SearchTerm ?? viewModel.GetProperty<string>(DefaultSearchTermPropertyName);
            SuggestionsQuery = SuggestionsQuery ?? new Source<ISearchQuery<string>>(new NullSearchQuery<string>());
            ResultsQuery = ResultsQuery ?? new Source<ISearchQuery<T>>(new NullSearchQuery<T>());

            // Appended dependencies run after the defaults are in place but before the component
            // is created.
            _context.BuildDependencies();

            var component = CreateComponent();
            // The component is sent once, and the stream is then completed so the target property
            // never receives another one.
            _componentTargetProperty.Value.OnNext(component);
            _componentTargetProperty.Value.OnCompleted();

            // The initial term is pushed later on the default scheduler, and the work is cancelled
            // when the view model's subscriptions are disposed.
            Schedulers.Default.Schedule(ct => InitializeProperties(ct, viewModel, component)).DisposeWith(viewModel.Subscriptions);
        }

        public IViewModelBuilder Owner
        {
            get
            {
                return _context.Owner;
            }
        }

        public ISource<ISearchQuery<T>> ResultsQuery { get; set; }

        public List<Func<CancellationToken, T, Task>> SelectResultActions { get; set; }

        public ISource<ISearchQuery<string>> SuggestionsQuery { get; set; }

        public List<Func<CancellationToken, string, Task>> SelectSuggestionActions { get; set; }

        public List<Func<CancellationToken, string, Task>> SubmitActions { get; set; }
        
        public IDynamicProperty<string> SearchTerm { get; set; }

        public TimeSpan SearchTermUpdateMinDelay { get; set; }

        public int SearchTermUpdateMinCharacters { get; set; }

        public Func<CancellationToken, Task<string>> SearchTermInitializer { get; set; }

        public IObservable<SearchComponentResultsViewModel> GetAndObserveSearchResults()
        {
            return _results;
        }

        private SearchComponent CreateComponent()
        {
            return new SearchComponent
            {
                Results = new ObjectSearchQuery<T>(ResultsQuery.Value),
                SelectResult = _selectResult,
                Suggestions = SuggestionsQuery.Value,
                SelectSuggestion = _selectSuggestion,
                ResultsViewModel = _resultsAvvm,
                Submit = _submit,
                SearchTerm = SearchTerm,
                SearchTermUpdateMinDelay = SearchTermUpdateMinDelay
            };
        }

        private IAsyncValueViewModel<SearchComponentResultsViewModel> GetResultsAvvm()
        {
            var mode = (int)SearchMode.Changed;

            // Change notifications from both queries are merged and then sampled with
            // SearchTermUpdateMinDelay (250 ms by default), so bursts of changes lead to fewer
            // refreshes.
            Func<IObservable<Unit>> triggers = () =>
                SuggestionsQuery.Value.ObserveResultsChanged().Merge(ResultsQuery.Value.ObserveResultsChanged()).MinDelaySample(SearchTermUpdateMinDelay, Schedulers.Default);

            var avvm = Owner.Owner.AsyncValueViewModelProvider().Create<SearchComponentResultsViewModel>(ResultsAvvmName, b => b
                .RefreshTrigger(triggers)
                .Execute(async ct =>
                {
                    // Atomically reads the current mode and resets it to Changed, so each
                    // execution uses a mode at most once.
                    var lastMode = (SearchMode)Interlocked.Exchange(ref mode, (int)SearchMode.Changed);
                    // Awaits the SearchTerm property to obtain the term used for both queries.
                    var searchTerm = await SearchTerm;
                    // Both queries start before either is awaited, so they run at the same time
                    // with the same term and cancellation token.
                    var suggestionsTask = SuggestionsQuery.Value.Execute(ct, searchTerm, lastMode);
                    var resultsTask = ResultsQuery.Value.Execute(ct, searchTerm, lastMode);

                    await Task.WhenAll(suggestionsTask, resultsTask);

                    var results = new SearchComponentResultsViewModel
                    {
                        SearchTerm = searchTerm,
                        Suggestions = suggestionsTask.Result,
                        Results = resultsTask.Result.ToObjectArray()
                    };

                    // Publishes the same object that the async value view model stores, so
                    // GetAndObserveSearchResults subscribers see every completed search.
                    _results.OnNext(results);
                    return results;

                })
                .NoCache()
                .RefreshCachePolicy(CachePolicy.StaleNoRefresh)
                .IsEmptySelector(ResultSelector));

            // Submitting runs the avvm's fetch command. Replacing SubmitActions through its setter
            // afterwards drops this action.
            SubmitActions.Add(async (__, ___) => avvm.Fetch.Execute(null));

            return avvm;
        }

        private IDynamicProperty<ICommand> GetSelectResultCommand()
        {
            // Each command is attached to a named view-model property, and the handler awaits all
            // registered actions in parallel; with no actions it completes at once.
            var property = Owner.Owner.GetProperty<ICommand>(SelectResultPropertyName);
            Owner.Properties(pb => pb.AttachUserCommand<T>(property.Name,
                async (result, ct) => await Task.WhenAll(SelectResultActions.Select(f => f(ct, result)))));
            return property;
        }

        private IDynamicProperty<ICommand> GetSelectSuggestionCommand()
        {
            var property = Owner.Owner.GetProperty<ICommand>(SelectSuggestionPropertyName);
            Owner.Properties(pb => pb.AttachUserCommand<string>(property.Name,
                async (suggestion, ct) => await Task.WhenAll(SelectSuggestionActions.Select(f => f(ct, suggestion)))));
            return property;
        }

        private IDynamicProperty<ICommand> GetSubmitCommand()
        {
            var property = Owner.Owner.GetProperty<ICommand>(SubmitPropertyName);
            Owner.Properties(pb => pb.AttachUserCommand<string>(property.Name,
                async (searchTerm, ct) => await Task.WhenAll(SubmitActions.Select(f => f(ct, searchTerm)))));
            return property;
        }

        private async Task InitializeProperties(CancellationToken ct, ViewModelBase viewModel, SearchComponent component)
        {
            // When there is no initializer, or the initializer throws, the term stays empty.
            var term = string.Empty;
            try
            {
                if (SearchTermInitializer != null)
                    term = await SearchTermInitializer(ct);
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the empty term is still pushed below.
                this.Log().Error("Search term initializaiton failed", ex);
            }
            component.SearchTerm.Value.OnNext(term);
        }

        private bool ResultSelector(SearchComponentResultsViewModel results)
        {
            // The results count as empty only if there are no results, no suggestions, and the
            // term has reached the minimum length. With the default of 3, "ab" with nothing found
            // is not empty, while "abc" with nothing found is.
            return results.Results.None() && results.Suggestions.None() && !(results.SearchTerm.Length < SearchTermUpdateMinCharacters);
        }
    }
}
