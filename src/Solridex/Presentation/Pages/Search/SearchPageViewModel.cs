/*
 * Builds the search page: SearchTerm is seeded from the navigation parameter "Entity", and a child
 * SearchResultsViewModel is built with the term's value at the moment the child is created. The
 * Submit command only pushes false into IsQuickSearch.
 */
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Presentation.Content.Search;

namespace Solridex.Presentation.Pages.Search
{
    public class SearchPageViewModel : ViewModelBase
    {
        public SearchPageViewModel()
        {
            Build(
                b => b
                    .Properties(
                        pb => pb.Attach(SearchTerm, () => this.GetParameter<string>("Entity"))
                            .AttachUserCommand("Submit", ShowSearchResults)
                    )
                    .Children(
                        cb => cb.Add(
                            "SearchResultsViewModel",
                            () => new SearchResultsViewModel(SearchTerm.Value))
                    )
            );
        }
        
        private IDynamicProperty<string> SearchTerm
        {
            get { return this.GetProperty<string>(); }
        }

        private IDynamicProperty<bool> IsQuickSearch
        {
            get { return this.GetProperty<bool>(); }
        }

        private async Task ShowSearchResults(CancellationToken ct)
        {
            // Nothing here is awaited, so the task completes at once after this push.
            IsQuickSearch.Value.OnNext(false);
        }
    }
}
