/*
 * Gathers the story, people and reading-list search result view models as children, each keyed by
 * its type name and handed the same search term stream.
 */
using velneNex.Umbrella.Presentation.Light;
using System;

namespace Solridex.Presentation.Content.Search
{

    public class SearchResultsViewModel : ViewModelBase
    {
        public SearchResultsViewModel(
            IObservable<string> searchTermSource)
        {
            // Children are created through factories, and no properties of its own are declared.
            Build(b =>
                b.Properties(pb => pb)
                 .Children(cb => cb
                    .Add(nameof(StoriesSearchResultsViewModel), () => new StoriesSearchResultsViewModel(searchTermSource))
                    .Add(nameof(PeopleSearchResultsViewModel), () => new PeopleSearchResultsViewModel(searchTermSource))
                    .Add(nameof(ReadingListsSearchResultsViewModel), () => new ReadingListsSearchResultsViewModel(searchTermSource))
            ));
        }
    }

}
