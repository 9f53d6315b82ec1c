using System;
using System.Collections.Generic;
using velneNex.Umbrella;
using velneNex.Umbrella.Builder;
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
	public interface ISearchComponentBuilder<T> : IBuilder<IViewModelBuilder>, IBuilder
	{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		IDynamicProperty<string> SearchTerm { get; set; }
				
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		Func<System.Threading.CancellationToken, System.Threading.Tasks.Task<string>> SearchTermInitializer { get; set; }		
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		TimeSpan SearchTermUpdateMinDelay { get; set; }
				
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		int SearchTermUpdateMinCharacters { get; set; }
				
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		velneNex.Umbrella.Patterns.Sources.ISource<ISearchQuery<T>> ResultsQuery { get; set; }
				
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		velneNex.Umbrella.Patterns.Sources.ISource<ISearchQuery<string>> SuggestionsQuery { get; set; }
				
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		List<Func<System.Threading.CancellationToken, T, System.Threading.Tasks.Task>> SelectResultActions { get; set; }
				
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		List<Func<System.Threading.CancellationToken, string, System.Threading.Tasks.Task>> SelectSuggestionActions { get; set; }
				
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		List<Func<System.Threading.CancellationToken, string, System.Threading.Tasks.Task>> SubmitActions { get; set; }

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		IObservable<SearchComponentResultsViewModel> GetAndObserveSearchResults();
	}
}
