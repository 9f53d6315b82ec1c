using System;
using System.Reactive;
using velneNex.Umbrella;
using velneNex.Umbrella.Presentation;

using System.Threading.Tasks;

using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Components.Search.Presentation;
using velneNex.Umbrella.Components.Search;

namespace velneNex.Umbrella.Components.Search.Presentation
{
	public interface ISearchQuery<TResult>
	{
		Task<TResult[]> Execute(System.Threading.CancellationToken ct, string searchTerm, SearchMode searchMode);
		IObservable<Unit> ObserveResultsChanged();
	}
	
	public enum SearchMode
	{
		AutoSearch,
		QuerySubmitted,
		Changed,
		Cached
	}
	
	public enum SearchQueryType
	{
        Results,
        Suggestions
	}
}
