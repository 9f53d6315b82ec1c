/*
 * Shows people-search results as a paged list of user items that reloads whenever the search term
 * settles on a new valid value or the user list is asked to refresh. The constructor wires a
 * show-profile command and a linearly paged "Items" source whose loader, GetSearchPeople, reads
 * the current term and fetches one page of ten users per call. ObserveRefreshSearchResults and
 * GetAndObserveValidSearchTerm make up the refresh trigger that tells the source to start over.
 */
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using Solridex.Business.Entities;
using Solridex.Presentation.Content.Profile;
using Solridex.Presentation.Extensions;

namespace Solridex.Presentation.Content.Search
{
    public class PeopleSearchResultsViewModel : ViewModelBase, IUserListViewModel
    {
        public PeopleSearchResultsViewModel(IObservable<string> searchTermSource)
        {
            Build(b => b
                .Properties(pb => pb
                    .AttachViewActivityCommands()
                    .AttachUserCommand<UserItemViewModel>("ShowProfile", (userItem, ct) => this.ShowProfileFromUserItem(ct, userItem))
                    .AttachAvvmWithLinearPaging("Items", (ct, pageNumber) => GetSearchPeople(ct, pageNumber, searchTermSource),
                        1,
                        10,
                        ib => ib
                              .NoCache()
                              .ClearOnRemove()
                              .RefreshTrigger(() => this.ObserveRefreshSearchResults(searchTermSource))
                              .RefreshAfterNetworkLoss()
                              .ShowErrorWhenValuePresent()))
                );
        }

        public UserListType ListType => UserListType.PeopleSearch;

        /// <summary>
        /// Merges the valid-term stream with user-list refresh requests on the default scheduler,
        /// so either one reloads the results.
        /// </summary>
        private IObservable<Unit> ObserveRefreshSearchResults(IObservable<string> searchTermSource)
        {
            return Observable.Merge(
                this.GetAndObserveValidSearchTerm(searchTermSource),
                this.ObserveRefreshUserList(),
                Schedulers.Default);
        }

        /// <summary>
        /// Skips the term source's first value, waits for typing to pause, and keeps terms of at
        /// least three characters; null fails the length check. It then drops repeats. For example,
        /// "ab" is ignored, "abc" triggers a refresh, and a second "abc" after a pause does not.
        /// </summary>
        private IObservable<Unit> GetAndObserveValidSearchTerm(IObservable<string> searchTermSource)
        {
            return searchTermSource
                .Skip(1)
                .Throttle(PresentationConstants.SearchTermThrottle, Schedulers.Default)
                .Where(term => (term?.Length >= 3))
                .DistinctUntilChanged()
                .SelectUnit();
        }

        private async Task<UserItemViewModel[]> GetSearchPeople(CancellationToken ct, int pageNumber, IObservable<string> searchTermSource)
        {
            // Each page load reads the first term the source yields to this call, rather than one
            // captured at construction.
            var searchTerm = await searchTermSource.FirstAsync(ct);

            // Empty or whitespace-only terms return an empty page without calling the search
            // service.
            if (searchTerm.HasValueTrimmed())
            {
                try
                {
                    // Offset is pageNumber * 10; paging starts at 0, so page 0 starts at the first
                    // result.
                    var users = await this.BusinessServices().Search.FindPeople(ct, searchTerm, 10, pageNumber * 10);
                    // Turns the returned users into item view models, using the same token.
                    return await this.CreateUserItems(ct, users);
                }
                catch (TaskCanceledException ex)
                {
                    // A cancelled request is logged as a warning and gives an empty page instead
                    // of faulting the load.
                    this.Log().WarnIfEnabled(() => "GetSearchPeople", ex);
                    return new UserItemViewModel[0];
                }
            }

            return new UserItemViewModel[0];
        }
    }
}
