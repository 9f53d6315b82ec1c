/*
 * Shows a user profile's activity as a paged list of feed items and loads the profile user's
 * details into the Content property alongside the first page. Paging starts with a filtered
 * activity request for the current profile username and then follows next-page URLs. Two push
 * handlers change the loaded collection: one removes items whose message id matches a deleted
 * public message, and the other inserts items sent through a subject. The post command opens an
 * input activity, and when that activity completes it fetches the activity again and sends the new
 * message into the same subject.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Messaging;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Web;
using Solridex.Presentation.Content.Feed;
using Solridex.Presentation.Shell;
using velneNex.Umbrella.Presentation.Light.Extensions.AVVM.VirtualSource.LinearPaging;
using HtmlAgilityPack;
using Solridex.Business.Contracts;
using Solridex.Business;
using Solridex.Business.Extensions;
using Solridex.Presentation.Activities;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Equality;
using System.Reactive.Linq;
using System.Reactive.Subjects;

namespace Solridex.Presentation.Content.Profile {
    public class UserProfileAboutViewModel : UrlPagedItemListViewModelBase<FeedsData, ParentedFeedItem> {
        /// <summary>
        /// Called on each load and each post rather than cached, so every request uses whatever
        /// username it returns at that moment.
        /// </summary>
        readonly FuncAsync<string> _getCurrentProfileUsername;

        /// <summary>
        /// The profile's activity feed, with the profile user's details as Content. Posts made
        /// from here are pushed into the feed, and deleted public messages are taken out of it.
        /// </summary>
        public UserProfileAboutViewModel(FuncAsync<string> getCurrentProfileUsername, IObservable<bool> isCurrentUserProfileObservable) {
            _getCurrentProfileUsername = getCurrentProfileUsername;

            ISubject<ParentedFeedItem[]> addItemsPushSubject;
            // The subject has to exist before Build runs, because the post command below captures
            // it. It is disposed together with Subscriptions.
            RegisterFeedItemsAddPushHandler(out addItemsPushSubject);
            RegisterFeedItemsDeletePushHandler();

            // Content starts as null. GetItemsFromPage fills it, and the Website value is derived
            // from it.
            Build(b => b
                .Properties(pb => pb
                    .AttachViewActivityCommands()
                    .AttachFeedItemNavigationCommands()
                    .Attach(Content, () => (UserData)null)
                    .Attach(IsCurrentUser, () => isCurrentUserProfileObservable)
                    .Attach("Website", GetAndObserveWebsite)
                    .Attach("NoItemsMessage", ct => GetNoItemsMessage(ct))
                    .AttachUserCommand("ShowPublicMessagePostInput", ct => ShowPublicMessagePostInput(ct, addItemsPushSubject))));
        }

        IObservable<Uri> GetAndObserveWebsite() {
            return
                (from v in Content.Value select v?.Website)
                .Select((url) => {
                    Uri website = null;

                    if(!url.IsNullOrWhiteSpace() && !Uri.TryCreate(url, UriKind.Absolute, out website)) {
                        Uri.TryCreate("http://" + url, UriKind.Absolute, out website);
                    }

                    return website;
                });
        }

        protected override string PagingAvvmName {
            get {
                return "Items";
            }
        }

        // Proeprties
        IDynamicProperty<UserData> Content {
            get {
                return this.GetProperty<UserData>();
            }
        }

        IDynamicProperty<bool> IsCurrentUser {
            get {
                return this.GetProperty<bool>();
            }
        }

        void RegisterFeedItemsDeletePushHandler() {
            RegisterPushHandler(() => this.BusinessServices().Messages.ObservePublicMessageDeleted(),
                                (string idOfDeletedParentMessage, IPagedCollection<ParentedFeedItem> collection) => {
                                    // Delete the parent public message
                                    collection.RemoveAll(feedItem => idOfDeletedParentMessage.Equals(feedItem?.Content?.Data?.Message?.Id.ToStringInvariant()));
                                });
        }

        void RegisterFeedItemsAddPushHandler(out ISubject<ParentedFeedItem[]> addItemsPushSubject) {
            var feedItemsPushSubject = new Subject<ParentedFeedItem[]>().DisposeWith(Subscriptions);

            addItemsPushSubject = feedItemsPushSubject;

            RegisterPushHandler(() => feedItemsPushSubject,
                                (ParentedFeedItem[] feedItems, IPagedCollection<ParentedFeedItem> collection) => {
                                    feedItems.ForEach(feedItem => {
                                        // Duplicates are judged by Content.Id, so an item that
                                        // paging has already loaded, or that was pushed earlier,
                                        // is not inserted a second time.
                                        collection.InsertIfNotAlreadyPresent(feedItem, FuncEqualityComparer<ParentedFeedItem>.Create(item => item?.Content?.Id));
                                    });
                                });
        }

        /// <summary>
        /// Gets the text to display when the user does not have a message posted.
        /// </summary>
        /// <param name="ct">The cancellation token.</param>
        /// <returns>
        /// A string.
        /// </returns>
        async Task<string> GetNoItemsMessage(CancellationToken ct) {
            // Awaiting the property gives its current value, which chooses between the
            // current-user and other-user empty text.
            var isCurrentUser = await IsCurrentUser;

            return this.Resources().GetString(null, isCurrentUser ? "UserProfileAboutEmpty_CurrentUser" : "UserProfileAboutEmpty_OtherUser");
        }

        /// <summary>
        /// Displays the public message post input.
        /// </summary>
        /// <param name="ct">The cancellation token.</param>
        /// <param name="feedItemsPushSubject">The feed items push subject.</param>
        /// <returns>
        /// A task.
        /// </returns>
        async Task ShowPublicMessagePostInput(CancellationToken ct, ISubject<ParentedFeedItem[]> feedItemsPushSubject) {
            var isCurrentUser = await IsCurrentUser;
            string forUsername = await _getCurrentProfileUsername(ct);

            // The current user gets a status-update input, and anyone else gets a public-message
            // input addressed to the profile username.
            var postInputViewActivityInstance =
                isCurrentUser ?
                await this.Activities().ShowProfileStatusUpdatePost(ct) :
                await this.Activities().ShowProfilePublicMessagePost(ct, forUsername);

            ActionAsync<object> processMessagePostCallback = async (ct2, returnValue) =>
                await ProcessMessagePostCallback(ct2, returnValue as MessageData, feedItemsPushSubject);

            // The callback runs when the input activity completes. Its result is cast with as, so
            // a result of any other type arrives as null and is ignored.
            postInputViewActivityInstance.Context.Completion.RegisterCompleteCallback(processMessagePostCallback);
        }

        /// <summary>
        /// Processes the message post callback.
        /// </summary>
        /// <param name="ct">The cancellation token.</param>
        /// <param name="postedMessage">The posted message.</param>
        /// <param name="feedItemsPushSubject">The feed items push subject.</param>
        /// <returns>
        /// A task.
        /// </returns>
        async Task ProcessMessagePostCallback(CancellationToken ct, MessageData postedMessage, ISubject<ParentedFeedItem[]> feedItemsPushSubject) {
            // Only a successful post with a positive id continues. A cancelled or failed post
            // leaves the feed unchanged.
            if(postedMessage != null && postedMessage.Id > 0 && postedMessage.IsSuccess) {
                string forUsername = await _getCurrentProfileUsername(ct);

                // The unfiltered activity is fetched and searched for the Message-type entry with
                // the posted id. If that entry is not present yet, nothing is pushed.
                var feedsData = await this.BusinessServices().Profile.GetActivity(ct, forUsername);

                var feedData =
                    feedsData?.Feeds
                              .Safe()
                              .FirstOrDefault(item => item.Type == FeedDataType.Message && postedMessage.Id == item?.Data?.Message?.Id);

                if(feedData != null) {
                    // Emitting on the subject sends the item to the add handler, which inserts it
                    // only if its id is not already in the list.
                    feedItemsPushSubject.OnNext(this.GetParentedFeedItems(true, feedData));
                }
            }
        }

        protected override async Task<FeedsData> GetInitialPage(CancellationToken ct) {
            string forUsername = await _getCurrentProfileUsername(ct);

            return await this.BusinessServices().Profile.GetFilteredActivity(ct, forUsername, 10, 25);
        }

        protected override Task<FeedsData> GetNextPage(CancellationToken ct, string url) {
            // The next page comes from the URL carried by the previous page, not from the
            // username.
            return this.BusinessServices().Profile.GetFilteredActivityFromUrl(ct, url, 10);
        }

        protected override async Task<ParentedFeedItem[]> GetItemsFromPage(CancellationToken ct, FeedsData pagedContent, bool isInitialPage) {
            var existingParsedUserData = await Content;

            // User details are reloaded for every initial page, such as a refresh. On a later page
            // they are reloaded only if Content is still null, for example because an earlier load
            // produced no user.
            if(isInitialPage || existingParsedUserData == null) {
                string forUsername = await _getCurrentProfileUsername(ct);

                var parsedUserData = await this.BusinessServices().Profile.GetUser(ct, forUsername);

                // Pushing into Content.Value updates the bound user details and also triggers the
                // Website recomputation.
                Content.Value.OnNext(parsedUserData);
            }

            return this.GetParentedFeedItems(pagedContent, true);
        }
    }
}
