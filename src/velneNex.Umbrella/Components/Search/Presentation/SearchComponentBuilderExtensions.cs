/*
 * Adds fluent search configuration to view-model builders. SearchComponent gets or creates one
 * SearchComponentBuilder per owner builder, cached under a fixed property name and registered as a
 * build dependency of the owner. Results and Suggestions each get or create one SearchQueryBuilder
 * per query type, append its build to the search builder, and copy its selection and submit
 * actions into the search builder's lists. Other methods set throttling, minimum term length,
 * submit handlers and an initial term built from an InitialValueBuilder chain. The Advanced
 * overloads reach the same cached query builders to bind external dynamic properties.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Builder;
using velneNex.Umbrella.Components.Common;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Services.Contract.Settings;

#endregion

namespace velneNex.Umbrella.Components.Search.Presentation
{
    public static class SearchComponentBuilderExtensions
    {
        private const string _builderPropertyName = "ViewModel_Components_Search_Builder";
        /// <summary>
        /// The query type is appended to this prefix, so Results and Suggestions each get their own
        /// cached query builder under the same search builder.
        /// </summary>
        private const string _searchQueryBuilderPropertyName = "ViewModel_Components_Search_Builder_";

        private static SearchComponentBuilder<T> GetBuilder<T>(IViewModelBuilder ownerBuilder)
        {
            return BuilderContext.GetOrCreateBuilder(ownerBuilder, _builderPropertyName,
                () =>
                {
                    var b = new SearchComponentBuilder<T>(ownerBuilder.Owner.GetProperty<SearchComponent>("ViewModel_Components_Search_Component"), ownerBuilder);

                    // This runs inside the creation callback, so the build is registered once per
                    // cached builder rather than on every SearchComponent call.
                    ownerBuilder.RegisterBuildDependency(b.Build, false);
                    return b;
                });
        }

        private static SearchQueryBuilder<TOwner, TResult> GetSearchQueryBuilder<TOwner, TResult>(ISearchComponentBuilder<TOwner> ownerBuilder, SearchQueryType type, Action<SearchQueryBuilder<TOwner, TResult>> onCreate = null)
        {
            return BuilderContext.GetOrCreateBuilder(ownerBuilder, _searchQueryBuilderPropertyName + type,
                () =>
                {
                    var b = new SearchQueryBuilder<TOwner, TResult>(ownerBuilder, type);

                    // The query builder's build is chained onto the search builder's build.
                    ownerBuilder.AppendBuild(b.Build);

                    // onCreate runs only inside the creation callback, so a query builder first
                    // created without it never receives those extra actions.
                    if (onCreate != null)
                    {
                        onCreate(b);
                    }

                    return b;
                });
        }

        public static IViewModelBuilder SearchComponent<T>(this IViewModelBuilder builder, Action<ISearchComponentBuilder<T>> buildAction = null)
        {
            var b = GetBuilder<T>(builder);

            if (buildAction != null)
                buildAction(b);

            return builder;
        }

        public static ISearchComponentBuilder<T> Results<T>(this ISearchComponentBuilder<T> builder,
            Action<ISearchQueryBuilder<T>> searchQueryBuildAction)
        {
            var b = GetSearchQueryBuilder<T, T>(builder, SearchQueryType.Results);

            if (searchQueryBuildAction != null)
                searchQueryBuildAction(b);

            builder.ResultsQuery = b;

            // Copies the actions collected by searchQueryBuildAction into the search builder.
            builder.SelectResultActions.AddRange(b.SelectionActions);
            builder.SubmitActions.AddRange(b.SubmitActions);

            return builder;
        }

        public static ISearchComponentBuilder<T> Suggestions<T>(this ISearchComponentBuilder<T> builder,
            Action<ISearchQueryBuilder<string>> searchQueryBuildAction)
        {
            var b = GetSearchQueryBuilder<T, string>(builder, SearchQueryType.Suggestions, qb =>
            {
                qb.SelectionActions.Add(async (ct, suggestion) =>
                {
                    // Selecting a suggestion replaces the search term with that suggestion's text.
                    builder.SearchTerm.Value.OnNext(suggestion);
                });
            });

            if (searchQueryBuildAction != null)
                searchQueryBuildAction(b);

            builder.SuggestionsQuery = b;

            // Includes the suggestion-to-search-term action added at creation, ahead of any
            // actions from searchQueryBuildAction.
            builder.SelectSuggestionActions.AddRange(b.SelectionActions);
            builder.SubmitActions.AddRange(b.SubmitActions);

            return builder;
        }

        public static ISearchComponentBuilder<T> ThrottleSearchTerm<T>(this ISearchComponentBuilder<T> builder, TimeSpan delay)
        {
            builder.SearchTermUpdateMinDelay = delay;
            return builder;
        }

        public static ISearchComponentBuilder<T> MinCharactersForSearch<T>(this ISearchComponentBuilder<T> builder, int length)
        {
            builder.SearchTermUpdateMinCharacters = length;
            return builder;
        }

        public static ISearchComponentBuilder<T> WhenUserSubmitQuery<T>(this ISearchComponentBuilder<T> builder,
            Func<CancellationToken, T, Task> execute)
        {
            builder.SubmitActions.Add(async (ct, _) =>
            {
                // Waits for only the first emitted results and honours the submit's cancellation
                // token.
                var results = await builder.GetAndObserveSearchResults().Take(1).ToTask(ct);

                // With no results this yields default(T), for example null for a reference type,
                // and execute is still called with it.
                var result = results.Results.Cast<T>().FirstOrDefault();

                await execute(ct, result);
            });

            return builder;
        }

        public static ISearchComponentBuilder<T> WhenUserSubmitQuery<T>(this ISearchComponentBuilder<T> builder,
            Func<CancellationToken, string, Task> execute)
        {
            // This overload's handler receives the submitted string directly instead of a
            // looked-up result.
            builder.SubmitActions.Add(execute);
            return builder;
        }


        public static ISearchComponentBuilder<T> InitialSearchTerm<T>(this ISearchComponentBuilder<T> builder,
            Func<InitialValueBuilder<ISearchComponentBuilder<T>, string>, InitialValueTask<ISearchComponentBuilder<T>, string>> initialSearchTermBuilder)
        {
            // The builder chain is built once here, but the task is awaited only when
            // SearchTermInitializer is invoked.
            var task = initialSearchTermBuilder(new InitialValueBuilder<ISearchComponentBuilder<T>, string>(builder));

            builder.SearchTermInitializer = async (ct) =>
            {
                var result = await task.GetResult(ct);
                // Without a usable value the search starts from an empty string.
                return result.HasValue ? result.Value : string.Empty;
            };

            return builder;
        }

        public static InitialValueTask<ISearchComponentBuilder<T>, string> Value<T>(this InitialValueBuilder<ISearchComponentBuilder<T>, string> builder, Func<CancellationToken, Task<string>> value)
        {
            return builder.Append(async ct =>
            {
                var term = await value(ct);
                // HasValue is false for a term that has no content after trimming, which leads
                // InitialSearchTerm to fall back to string.Empty.
                return new CompositeTaskResult<string>
                {
                    Value = term,
                    HasValue = term.HasValueTrimmed(),
                };
            });
        }

        public static InitialValueTask<ISearchComponentBuilder<T>, string> RestoreLastTerm<T>(this InitialValueBuilder<ISearchComponentBuilder<T>, string> builder, ISettingsService<string> settingsService, string searchName)
        {
            settingsService
                .Validation()
                .NotNull("settingsService");

            // For example, a searchName of "Products" gives the key
            // "SearchComponent.Products.SearchTerm".
            var settingsKey = "SearchComponent." + searchName + ".SearchTerm";

            // Saving is deferred to build time, when the search term property is in place; every
            // later term is written under the same key.
            builder
                .Owner
                .AppendBuild(() =>
                {
                    // Save modifications
                    builder
                        .Owner
                        .SearchTerm.Value
                        .SelectManyDisposePrevious(location => settingsService.SetValue(settingsKey, location))
                        .Subscribe(_ => { }, e =>
                        {
                            // Save failures are only logged, not rethrown, so they do not break
                            // the search.
                            builder.Log().Error("RestoreLastTerm save", e);
                        })
                        .DisposeWith(builder.Owner.Owner.Owner.Subscriptions);
                });

            // Restoration reads the setting once, defaulting to an empty string, which gives
            // HasValue false.
            return builder
                .Append(async ct =>
                {
                    // Process restoration
                    var term = await settingsService.GetValue(settingsKey, () => "").Take(1).ToTask(ct);

                    return new CompositeTaskResult<string>
                    {
                        Value = term,
                        HasValue = term.HasValueTrimmed(),
                    };
                });
        }

        public static Advanced<ISearchComponentBuilder<T>> Results<T>(this Advanced<ISearchComponentBuilder<T>> builder, IDynamicProperty<T[]> results)
        {
            // This uses the same cache key as Results, so it shares that query builder, and the
            // Items assigned here replace any previous binding.
            var qb = GetSearchQueryBuilder<T, T>(builder.Parent, SearchQueryType.Results);

            qb.Items = results;

            return builder;
        }

        public static Advanced<ISearchComponentBuilder<T>> Suggestions<T>(this Advanced<ISearchComponentBuilder<T>> builder, IDynamicProperty<string[]> suggestions)
        {
            // A Suggestions query builder created first through this path never gets the selection
            // action that sets the search term.
            var qb = GetSearchQueryBuilder<T, string>(builder.Parent, SearchQueryType.Suggestions);

            qb.Items = suggestions;

            return builder;
        }

        public static Advanced<ISearchComponentBuilder<T>> SearchTerm<T>(this Advanced<ISearchComponentBuilder<T>> builder, IDynamicProperty<string> searchTerm)
        {
            // Replaces the search term property that suggestion selection and RestoreLastTerm
            // saving read from.
            builder.Parent.SearchTerm = searchTerm;

            return builder;
        }
    }
}
