/*
 * Loads a user list one page at a time. Page zero comes from the subclass's GetUsers, and each
 * later page follows the next-page URL saved by the fetch before it. The subject holds that URL
 * between calls, so a later page needs the previous page to have finished first.
 */
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using System;
using System.Linq;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Presentation.Content.Profile
{
    public abstract class PagedUserListViewModel : ViewModelBase, IUserListViewModel
    {
        private readonly ISubject<string> _pageUrlSubject;

        protected PagedUserListViewModel(string username, UserListType listType)
        {
            _pageUrlSubject = new ReplayOneSubject<string>().DisposeWith(Subscriptions);
            // Seeds the subject so a later-page request made before any fetch still gets a value.
            // That value has no text, so the request returns an empty array.
            _pageUrlSubject.OnNext("");

            Username = username;
            ListType = listType;
        }

        public UserListType ListType
        {
            get;
        }

        public string Username
        {
            get;
        }

        protected async Task<UserItemViewModel[]> GetPagedUsers(CancellationToken ct, int pageNumber)
        {
            UsersData usersDataResponse = null;

            if (pageNumber == 0)
            {
                usersDataResponse = await GetUsers(ct);
            }
            else
            {
                // Awaits the most recent URL held by the subject, so concurrent page requests may
                // read the same URL.
                var nextUrl = await _pageUrlSubject.FirstAsync(ct);

                // A URL that is null or only whitespace marks the end of the list, so no request
                // is made and an empty array is returned.
                if (nextUrl.HasValueTrimmed())
                    usersDataResponse = await GetNextUsersFromPagingUrl(ct, nextUrl);
            }

            if (usersDataResponse == null)
                return new UserItemViewModel[] { };

            return await CreateUserItemsAndUpdatePaging(ct,usersDataResponse);
        }

        protected abstract Task<UsersData> GetUsers(CancellationToken ct);

        protected abstract Task<UserItemViewModel[]> CreateUserItemViewModels(CancellationToken ct, UserData[] users);

        private Task<UsersData> GetNextUsersFromPagingUrl(CancellationToken ct, string url)
        {
            return this.BusinessServices().Profile.GetUsersByUrl(ct, url);
        }

        private async Task<UserItemViewModel[]> CreateUserItemsAndUpdatePaging(CancellationToken ct, UsersData usersDataResponse)
        {
            var users = usersDataResponse?.Users;

            var userItemViewModels = await CreateUserItemViewModels(ct, users);

            // The next URL is stored only after the items are built. If building them fails, the
            // old URL stays in the subject.
            _pageUrlSubject.OnNext(usersDataResponse?.NextUrl);

            return userItemViewModels;
        }
    }

}
