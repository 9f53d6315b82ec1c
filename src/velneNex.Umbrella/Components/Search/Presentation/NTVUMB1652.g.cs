using System;
using System.Collections.Generic;
using System.Reactive;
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
	public interface ISearchQueryBuilder<T> : velneNex.Umbrella.Patterns.Sources.ISource<ISearchQuery<T>>, IBuilder
		{
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		IBuilder<IViewModelBuilder> Owner { get; }

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		SearchQueryType Type { get; }

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		IDynamicProperty<T[]> Items { get; }
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		IDynamicProperty<T[]> StickyItems { get; set; }
		
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		IDynamicProperty<T[]> EmptyTermItems { get; set; }

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		Func<System.Threading.CancellationToken, string, System.Threading.Tasks.Task<T[]>> Query { get; set; }

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		int? Limit { get; set; }

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		bool IsAutoSearchEnabled { get; set; }

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		IList<Func<System.Threading.CancellationToken, T, System.Threading.Tasks.Task>> SelectionActions { get; }

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		IList<Func<System.Threading.CancellationToken, string, System.Threading.Tasks.Task>> SubmitActions { get; }

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		IList<Func<IObservable<Unit>>> ExternalTriggers { get; }
		}
}
