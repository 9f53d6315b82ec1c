using System;
using System.Collections.Generic;
using System.Reactive;
using System.ComponentModel;

namespace velneNex.Umbrella.WinRT.Utilities.Services.Search
{
	/// <summary>
	/// Allows to provide a Search experience to the windows charm.
	/// </summary>
	public interface ISearchCharmService
	{
		/// <summary>
		/// Observable of the query date. Receives a notification when
		/// the query for the current application is submitted.
		/// <remarks>
		/// This observable is shared and will replay the last value for any late subscriber.
		/// </remarks>
		/// </summary>
		IObservable<string> QuerySubmitted { get; }

		/// <summary>
		/// Observable of the query string changes, notified when
		/// a new query is being processed. Should be used in
		/// preference to the Query property - which is pure sampling.
		/// <remarks>
		/// This observable is shared and will replay the last value for any late subscriber.
		/// </remarks>
		/// </summary>
		IObservable<string> QueryChanged { get; }

		/// <summary>
		/// Observable of the visibility/activity state of the charm.
		/// </summary>
		IObservable<bool> IsVisible { get; }

		/// <summary>
		/// Shows the charm, with an optional initial search query.
		/// </summary>
		/// <param name="queryString">
		/// The initial query string, or null/empty.
		/// </param>
		IAsyncValue<Unit> Show(string queryString = null);

		/// <summary>
		/// Registers a query/suggestions generation. The instance returned must be
		/// disposed to unregister the async suggestion generation process.
		/// </summary>
		/// <typeparam name="TQuery">
		/// The type of the suggested queries.
		/// </typeparam>
		/// <typeparam name="TSuggestion">
		/// The type of the suggested results.
		/// </typeparam>
		/// <param name="builder">
		/// The builder for the suggestion query/result.
		/// </param>
		/// <remarks>
		/// The action is deferred to the search service, and the configured search service
		/// can use it, or not, at its wish - in general, obtaining the suggestion views is
		/// an async process involving context-switching and some amount of overhead (e.g.
		/// configuring & forming queries), and not every search service will execute the
		/// suggestions builder.
		/// </remarks>
		IDisposable RegisterSuggestionsBuilder<TQuery, TSuggestion>(
			Action<ISuggestionsRequestBuilder<TQuery, TSuggestion>> builder)
			where TSuggestion : new();

		/// <summary>
		/// Registers a query/suggestions generation . The instance returned must be
		/// disposed to unregister the async suggestion generation process.
		/// </summary>
		/// <typeparam name="T">
		/// The type of the suggested queries/results.
		/// </typeparam>
		/// <param name="builder">
		/// The builder for the suggestion query/result.
		/// </param>
		/// <remarks>
		/// The action is deferred to the search service, and the configured search service
		/// can use it, or not, at its wish - in general, obtaining the suggestion views is
		/// an async process involving context-switching and some amount of overhead (e.g.
		/// configuring & forming queries), and not every search service will execute the
		/// suggestions builder.
		/// </remarks>
		IDisposable RegisterSuggestionsBuilder<T>(
			Action<ISuggestionsRequestBuilder<T, T>> builder)
			where T : new();
	}

	/// <summary>
	/// Provides configuration information for query-view generation.
	/// </summary>
	public interface ISuggestionsRequestBuilder<TQuery, TSuggestion> where TSuggestion : new()
	{
		/// <summary>
		/// Gets or sets an action to generate a collection of query text.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<string, IAsyncValue<IEnumerable<TQuery>>> QuerySuggestionsQueryBuilder { get; set; }

		/// <summary>
		/// Gets or sets an action to generate a collection of suggestions.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<string, IAsyncValue<IEnumerable<TSuggestion>>> ResultSuggestionsQueryBuilder { get; set; }

		/// <summary>
		/// Gets or sets an action to build query suggestions.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Action<IQuerySuggestionBuilder<TQuery>> QuerySuggestionBuilder { get; set; }

		/// <summary>
		/// Gets or sets an action to build result suggestions.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Action<IResultSuggestionBuilder<TSuggestion>> ResultSuggestionBuilder { get; set; }

		/// <summary>
		/// Gets or sets an action to group suggestion results together.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<IEnumerable<TSuggestion>, string> ResultSuggestionGroupNameBuilder { get; set; }

		/// <summary>
		/// Gets or sets the whether history-driven query suggestions are automatically displayed or not.
		/// By default, when the builder is used, the history suggestions are disabled.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool? IsHistoryEnabled { get; set; }

		/// <summary>
		/// Gets or sets the whether query suggestions provided this builder can be displayed as they are typed.
		/// By default, when the builder is used, the type-to-search is disabled.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		bool? IsTypeToSearchEnabled { get; set; }
	}

	/// <summary>
	/// Provides configuration information for result-view transform.
	/// </summary>
	public interface IQuerySuggestionBuilder<T>
	{
		/// <summary>
		/// Gets or sets an action to provide the suggestion text.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<T, string> SuggestionTextBuilder { get; set; }
	}

	/// <summary>
	/// Provides configuration information for result-view generation.
	/// </summary>
	public interface IResultSuggestionBuilder<T> where T : new()
	{
		/// <summary>
		/// Gets or sets an action to provide the text.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<T, string> TextBuilder { get; set; }

		/// <summary>
		/// Gets or sets an action to provide the detail text.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<T, string> DetailTextBuilder { get; set; }

		/// <summary>
		/// Gets or sets an action to provide an image alt text.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<T, string> ImageAlternateTextBuilder { get; set; }

		/// <summary>
		/// Gets or sets an action to provide the image of the suggestion.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<T, Windows.Storage.Streams.IRandomAccessStreamReference> ImageBuilder { get; set; }

		/// <summary>
		/// Gets or sets an action to perform when this suggestion is selected.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		Func<T, IAsyncValue<Unit>> SelectionActionBuilder { get; set; }
	}
}
