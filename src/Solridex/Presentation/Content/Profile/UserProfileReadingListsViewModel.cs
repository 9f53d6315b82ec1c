/*
 * Presents a user profile's reading lists as a paged item source, with an empty-state text that
 * depends on whether the profile is the current user's, and commands to delete, share and create
 * lists. The constructor wires the dynamic properties and commands, and each page of Items comes
 * from GetReadingLists. Page zero is fetched by the profile's username, and later pages follow a
 * next-page URL. That URL is shared state: every fetch pushes the response's next URL into a
 * one-value replay subject, and the next page request reads it back, so pages only chain correctly
 * when requested in order after page zero.
 */
using ApplicationFramework.Presentation;
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive.Threading.Tasks;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Presentation.Extensions;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Presentation.Messaging.Prompt;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.Web.Query.Cache;

namespace Solridex.Presentation.Content.Profile
{
    public class UserProfileReadingListsViewModel : ViewModelBase
    {
        #region properties

        private IDynamicProperty<bool> IsCurrentUser
        {
            get
            {
                return this.GetProperty<bool>("IsCurrentUser");
            }
        }

        private IDynamicProperty<string> NoReadingListText
        {
            get
            {
                return this.GetProperty<string>("NoReadingListText");
            }
        }

        #endregion
        #region constructors

        public UserProfileReadingListsViewModel(
            FuncAsync<string> getCurrentProfileUsername,
            IObservable<bool> isCurrentUserProfileObservable
        )
        {
            // Holds only the latest next-page URL. Seeding it with an empty string means a
            // non-zero page requested before page zero finds a blank URL and gets an empty array
            // instead of waiting in FirstAsync.
            var pageUrlSubject = new ReplayOneSubject<string>(Schedulers.Default).DisposeWith(Subscriptions);
            pageUrlSubject.OnNext("");

            Build(b => b
                .Properties(ps => ps
                    .AttachViewActivityCommands()
                    .Attach(this.IsCurrentUser, () => isCurrentUserProfileObservable)
                    .AttachCalculated(this.NoReadingListText, this.IsCurrentUser, (isCurrentUser, ct) => this.FormatNoReadingListText(ct, isCurrentUser))
                    .AttachUserCommand("DeleteReadingList", (ReadingListData item, CancellationToken ct) => this.DeleteReadingList(ct, item))
                    .AttachUserCommand("Share", (ReadingListData item, CancellationToken ct) => this.ShareReadingList(ct, item))
                    .AttachUserCommand("CreateReadingList", ct => this.CreateReadingList(ct))
                    .AttachAvvmWithLinearPaging("Items", (ct, pageNumber) => this.GetReadingLists(ct, pageNumber, pageUrlSubject, getCurrentProfileUsername), 1, 10, ab => ab
                        .NoCache()
                        .ClearOnRemove()
                        .RefreshTrigger(() => this.BusinessServices().ReadingList.ObserveReadingListsChanged(), CachePolicy.NoCache)
                        .RefreshTrigger(() => this.BusinessServices().Profile.ObserveUserChanged())
                        .RefreshAfterNetworkLoss()
                    )
                )
            );
        }

        #endregion
        #region private methods - functional code

        private async Task<string> FormatNoReadingListText(CancellationToken ct, bool isCurrentUser)
        {
            // Picks one of two resource keys: the empty-state text for the user's own profile, or
            // the one for another user's profile.
            return isCurrentUser ?
                await this.Resources().GetStringAsync("UserProfileReadingLists_EmptyState") :
                await this.Resources().GetStringAsync("UserProfileReadingLists_NotCurrentUserEmptyState");
        }

        private async Task<ParentedItem<ReadingListData, ViewModelBase>[]> GetReadingLists(CancellationToken ct, int pageNumber, ISubject<string> pageUrlSubject, FuncAsync<string> getCurrentProfileUsername)
        {
            // Page zero restarts the chain: it looks up the username, fetches the first page and
            // overwrites the stored URL.
            if (pageNumber == 0)
            {
                return await GetReadingLists(ct, pageUrlSubject, getCurrentProfileUsername);
            }

            // Reads the URL stored by the previous fetch. For example, page zero stores URL A,
            // page 1 fetches A and stores B, then page 2 fetches B.
            var url = await pageUrlSubject.FirstAsync(ct);

            // A null, empty or blank URL means there is no further page, so an empty array is
            // returned without a request.
            return url.HasValueTrimmed() ?
                await GetNextPageReadingLists(ct, url, pageUrlSubject) :
                new ParentedItem<ReadingListData, ViewModelBase>[0];
        }

        private async Task<ParentedItem<ReadingListData, ViewModelBase>[]> GetReadingLists(CancellationToken ct, IObserver<string> pageUrlObserver, FuncAsync<string> getCurrentProfileUsername)
        {
            var username = await getCurrentProfileUsername(ct);
            var data = await this.BusinessServices().ReadingList.GetForUser(ct, username);

            // If the response is null, or has no next URL, null is stored, so the next page
            // request returns an empty array.
            pageUrlObserver.OnNext(data?.NextUrl);

            return (data?.Lists).Safe().Select(item => new ParentedItem<ReadingListData, ViewModelBase>(item, this)).ToArray();
        }

        private async Task<ParentedItem<ReadingListData, ViewModelBase>[]> GetNextPageReadingLists(CancellationToken ct, string url, IObserver<string> pageUrlObserver)
        {
            // Follow-up pages come from the search service by URL rather than from the
            // reading-list service used for page zero.
            var data = await this.BusinessServices().Search.FindReadingListsByUrl(ct, url);

            pageUrlObserver.OnNext(data?.NextUrl);

            return (data?.Lists).Safe().Select(item => new ParentedItem<ReadingListData, ViewModelBase>(item, this)).ToArray();
        }

        private async Task DeleteReadingList(CancellationToken ct, ReadingListData item)
        {
            // Cancel is mapped to Custom1 and the delete confirmation to Custom2; the first result
            // from the dialog decides.
            var result = await this.Services().AsyncMessaging.Show(this.ServiceLocator,
                this.Resources().GetString(null, "DeleteReadingList_Caption"),
                this.Resources().GetString(null, "DeleteReadingList_Text"),
                new CustomMessagingButton(this.Resources().GetString(null, "General_Cancel"), MessagingButtonResult.Custom1, MessagingResult.Cancel),
                new CustomMessagingButton(this.Resources().GetString(null, "DeleteReadingList_OkText"), MessagingButtonResult.Custom2, MessagingResult.Ok)
            ).FirstAsync(ct);

            // Only the confirm button deletes. Items are not edited here; any reload comes from
            // the refresh triggers.
            if (result == MessagingButtonResult.Custom2)
            {
                await this.BusinessServices().ReadingList.Delete(ct, item.Id);
            }
        }

        private async Task CreateReadingList(CancellationToken ct)
        {
            // The validator accepts the entered name only when HasValueTrimmed holds for it, so a
            // blank name cannot be confirmed.
            var prompt = new PromptViewModel("", 
                listName => AsyncValue.Return(listName.HasValueTrimmed(), Schedulers.Default))
            {
                ServiceLocator = this.ServiceLocator,
                Caption = this.Services().Resources.Get("CreateReadingList_Caption"),
                Text = this.Services().Resources.Get("CreateReadingList_Text"),
                OkText = this.Services().Resources.Get("CreateReadingList_OkText"),
                CancelText = this.Services().Resources.Get("General_Cancel"),
                Type = PromptViewModel.PromptType.Text,
            };

            var messageResult = await this.Services().AsyncMessaging.ShowAsync(prompt).FirstAsync(ct);

            if (messageResult == MessagingResult.Ok)
            {
                // The entered name is read only after Ok, and this await does not take the
                // cancellation token.
                var response = await prompt.Value;

                await this.BusinessServices().ReadingList.Create(ct, response);
            }
        }

        #endregion
    }
}
