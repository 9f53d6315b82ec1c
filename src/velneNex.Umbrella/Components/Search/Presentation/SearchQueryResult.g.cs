using velneNex.Umbrella;
using velneNex.Umbrella.Presentation;


using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;

namespace velneNex.Umbrella.Components.Search.Presentation
{
	public class SearchQueryResult<T>
	{
		public SearchQueryResult(string term, SearchMode mode, T[] results)
		{
			Results = results;
			Mode = mode;
			Term = term;
		}

		public string Term {get; private set;}

		public SearchMode Mode { get; private set; }

		public T[] Results { get; private set; }
	}
}
