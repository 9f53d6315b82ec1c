using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Extensions;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Web.Query.Cache;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Business.Repositories;

using Windows.Storage;

namespace Solridex.Business.Services
{
    /// <summary>
    /// Wraps the repository calls for profiles. Changes that succeed are pushed to listeners
    /// through two subjects: one for the current user and one for follow state. Disposing the
    /// service completes neither subject; it disposes both.
    /// </summary>
    public class ProfileService : IProfileService, IDisposable
    {
        private readonly IRepositoryProvider _repositoryProvider;
        private readonly IAuthenticationService _authenticationService;
        private readonly ISubject<Unit> _userChanged;
        private readonly ISubject<UserFollowStateChangeInfo> _followStateChanged;
        private readonly CompositeDisposable _subscriptions = new CompositeDisposable();
        private readonly ISettingsService<string> _settingsService;

        public ProfileService(IRepositoryProvider repositoryProvider, IAuthenticationService authenticationService, ISettingsService<string> settingsService)
        {
            _repositoryProvider = repositoryProvider.Validation().NotNull("repositoryProvider");
            _authenticationService = authenticationService.Validation().NotNull("authenticationService");
            _settingsService = settingsService.Validation().NotNull("settingsService");
            // Both subjects are disposed along with the service. Calling OnNext or subscribing
            // after Dispose throws ObjectDisposedException.
            _userChanged = new Subject<Unit>().DisposeWith(_subscriptions);
            _followStateChanged = new Subject<UserFollowStateChangeInfo>().DisposeWith(_subscriptions);
        }

        public Task<UserData> GetUser(CancellationToken ct, string username)
        {
            return _repositoryProvider.GetUser(ct, username);
        }

        /// <summary>
        /// Gets the activity data.
        /// </summary>
        /// <param name="ct">The cancellation token - useful for cancelling the request before execution.</param>
        /// <param name="username">The user whose activity to get</param>
        /// <param name="limit">The number of comments to return</param>
        public Task<FeedsData> GetActivity(CancellationToken ct, string username, int? limit = null)
        {
            // Activity is fetched through ExecuteNoCache, so every call goes to the provider. A
            // null limit is forwarded as is.
            return _repositoryProvider.ExecuteNoCache(ct, (ct2, provider) => provider.GetUserActivity(ct2, username, limit));
        }

        public Task<FeedsData> GetActivityFromUrl(CancellationToken ct, string url)
        {
            // The two boolean flags are forwarded to GetFromUrl unchanged.
            return _repositoryProvider.ExecuteNoCache(ct, (ct2, provider) => provider.GetFromUrl<FeedsData>(ct2, url, false, true));
        }

        public async Task<FeedsData> GetFilteredActivity(CancellationToken ct, string username, int minimumItemCount, int pageSize)
        {
            var firstPage = await GetActivity(ct, username, pageSize);
            return await GetFilteredActivityPages(ct, firstPage, minimumItemCount);
        }

        public async Task<FeedsData> GetFilteredActivityFromUrl(CancellationToken ct, string url, int minimumItemCount)
        {
            var firstPage = await GetActivityFromUrl(ct, url);
            return await GetFilteredActivityPages(ct, firstPage, minimumItemCount);
        }

        /// <summary>
        /// Follows the next pages until the items of a known type reach minimumItemCount, and
        /// merges the pages into one (its next url is that of the last page read).
        /// </summary>
        private async Task<FeedsData> GetFilteredActivityPages(CancellationToken ct, FeedsData firstPage, int minimumItemCount)
        {
            if (firstPage == null)
            {
                return null;
            }

            var pages = await firstPage.GetPagesUntil(
                ct,
                GetActivityFromUrl,
                readPages => readPages.SelectMany(page => page.Feeds.Safe()).Count(feed => feed.Type != FeedDataType.Unknown) < minimumItemCount);

            return pages.Length == 1 ? firstPage : new FeedsData(pages);
        }

        public Task<FeedData> GetEventActivity(CancellationToken ct, string username, string eventId)
        {
            return _repositoryProvider.GetUserEventActivity(ct, username, eventId);
        }

        /// <summary>
        /// Gets the public messages.
        /// </summary>
        /// <param name="ct">The cancellation token - useful for cancelling the request before execution.</param>
        /// <param name="username">The user whose comments to get</param>
        public Task<MessagesData> GetPublicMessages(CancellationToken ct, string username)
        {
            return _repositoryProvider.GetPublicMessages(ct, username);
        }

        /// <summary>
        /// Posts a public message to the given user's public message board
        /// </summary>
        /// <param name="ct">The cancellation token - useful for cancelling the request before execution.</param>
        /// <param name="username">The user whose message board to post on</param>
        /// <param name="message">The message to post</param>
        public Task<MessageData> PostPublicMessage(CancellationToken ct, string username, string message)
        {
            // This overload never broadcasts to followers.
            return _repositoryProvider.PostPublicMessage(ct, username, message, false);
        }

        /// <summary>
        /// Posts a public message to the current user's public message board
        /// </summary>
        /// <param name="ct">The cancellation token - useful for cancelling the request before execution.</param>
        /// <param name="message">The message to post</param>
        /// <param name="broadcastToFollowers">
        /// Whether or not to send this message to your followers too
        /// </param>
        public async Task<MessageData> PostPublicMessage(CancellationToken ct, string message, bool broadcastToFollowers = false)
        {
            var user = await _authenticationService.GetCurrentUser(ct);
            // With no current user, a null username is passed to the repository.
            return await _repositoryProvider.PostPublicMessage(ct, user?.Username, message, broadcastToFollowers);
        }

        public Task<StoriesData> GetAllUserStories(CancellationToken ct, string username, int? offset = null, int? limit = null)
        {
            return _repositoryProvider.GetAllUserStories(ct, username, offset, limit);
        }

        public Task<StoriesData> GetPublishedUserStories(CancellationToken ct, string username, int? offset = null, int? limit = null)
        {
            return _repositoryProvider.GetPublishedUserStories(ct, username, offset, limit);
        }

        public Task<ReadingListsData> GetReadingLists(CancellationToken ct, string username, int? offset = null,
            int? limit = null)
        {
            return _repositoryProvider.GetUserReadingLists(ct, username, offset, limit);
        }

        /// <summary>
        /// Passing false means "not currently following", so this branch sends a follow request.
        /// </summary>
        public Task<FollowPeopleResultData> FollowUser(CancellationToken ct, string usernameOfUserToFollow, UserListType? toggleSourceList = null)
        {
            return ExecuteFollowStateChangeAndUpdateLocal(ct, usernameOfUserToFollow, false, toggleSourceList);
        }

        public Task<FollowPeopleResultData> UnFollowUser(CancellationToken ct, string usernameOfUserToUnFollow, UserListType? toggleSourceList = null)
        {
            // Passing true means "currently following", so this branch sends an unfollow request.
            return ExecuteFollowStateChangeAndUpdateLocal(ct, usernameOfUserToUnFollow, true, toggleSourceList);
        }

        public Task<FollowPeopleResultData> ToggleFollowPeople(CancellationToken ct, bool follow, string username, UserListType? toggleSourceList = null)
        {
            return follow
                ? FollowUser(ct, username, toggleSourceList)
                : UnFollowUser(ct, username, toggleSourceList);
        }

        public async Task ClearCacheForFollow(CancellationToken ct, string username)
        {
            // The Discard policy removes the cached replies of these two requests without sending
            // them.
            using (new QueryCacheTransaction(CachePolicy.Discard))
            {
                await _repositoryProvider.GetFollowers(ct, username);
                await _repositoryProvider.GetFollowing(ct, username);
            }
        }

        /// <summary>
        /// Actually does the work of making a follow/unfollow request and sends out a message indicating the result of the follow state change
        /// </summary>
        /// <param name="ct">The <see cref="CancellationToken"/></param>
        /// <param name="targetUsername">The user to follow/unfollow</param>
        /// <param name="isCurrentlyFollowing">
        /// If true (meaning the current user is currently following the given user) then the current user will unfollow the
        /// given user
        /// If false (meaning the current user is not currently following the given user) then the current user will
        /// follow the given user
        /// </param>
        /// <param name="toggleSourceList">
        /// The UI may choose to indicate the source of the command on <see cref="ObserveUserFollowStateChanged"/>
        /// </param>
        private async Task<FollowPeopleResultData> ExecuteFollowStateChangeAndUpdateLocal(CancellationToken ct, string targetUsername, bool isCurrentlyFollowing, UserListType? toggleSourceList = null)
        {
            // The reported state starts as the state before the request, so every path that does
            // not reach a confirmed success tells listeners the follow state did not change.
            var succeededAction = isCurrentlyFollowing;
            // A null current user throws when SafeUsername is read. That happens before the try
            // block, so no follow state notification is sent.
            var currentUser = await _authenticationService.GetCurrentUser(ct);
            FollowPeopleResultData result = null;
            try
            {
                result = isCurrentlyFollowing
                    ? await _repositoryProvider.UnFollowPeople(ct, currentUser.SafeUsername,
                        new[] { targetUsername })
                    : await _repositoryProvider.FollowPeople(ct, currentUser.SafeUsername,
                        new[] { targetUsername });
            }
            catch
            {
                // On a failed request, listeners still get the unchanged state so a UI that
                // toggled ahead of time can revert. The exception is then rethrown to the caller.
                _followStateChanged.OnNext(new UserFollowStateChangeInfo(targetUsername, succeededAction,
                    toggleSourceList));
                throw;
            }

            // A null result or one without IsSuccess does not throw. It sends the unchanged state,
            // the same as a failure.
            if ((result != null) && result.IsSuccess)
            {
                succeededAction = !isCurrentlyFollowing;
            }

            _followStateChanged.OnNext(new UserFollowStateChangeInfo(targetUsername, succeededAction,
                toggleSourceList));

            return result;
        }

        /// <summary>
        /// Gets an observable for follow state change notifications.
        /// </summary>
        public IObservable<UserFollowStateChangeInfo> ObserveUserFollowStateChanged()
        {
            // This is a plain Subject, so subscribers get only notifications raised after they
            // subscribe. Nothing is replayed.
            return _followStateChanged;
        }

        /// <summary>
        /// Updates the current user's profile and stores the newly updated info.
        /// </summary>
        public async Task<UserData> UpdateProfile(CancellationToken ct, string name = null, bool? showName = null,
            DateTimeOffset? birthdate = null, bool? showAge = null, string gender = null, string language = null,
            string location = null, string locale = null, string fbAccessToken = null, string status = null,
            string description = null, StorageFile avatar = null, string website = null,
            bool? appearOffline = null, StorageFile backgroundPicture = null)
        {
            // The avatar is uploaded before the profile update. If this upload throws, the other
            // pictures and the profile fields are not sent.
            if (avatar != null)
            {
                var bytes = await avatar.GetImageBytes(ct, BusinessConstants.MaximumImageHeight, true);
                await _repositoryProvider.UpdateUserProfilePic(ct, Convert.ToBase64String(bytes));
            }

            // This upload runs after the avatar upload. A failure here leaves a new avatar in
            // place while the profile fields stay unchanged.
            if (backgroundPicture != null)
            {
                var bytes = await backgroundPicture.GetImageBytes(ct, BusinessConstants.MaximumImageHeight, true);
                await _repositoryProvider.UpdateUserBackground(ct, Convert.ToBase64String(bytes));
            }

            var user = await _authenticationService.GetCurrentUser(ct);

            // The avatar argument is always null here because the picture was already sent by the
            // separate upload above.
            var result = await _repositoryProvider.UpdateUserProfile(ct, user.Username, name, showName, birthdate,
                showAge, gender, language, location, locale, fbAccessToken, status, description, null, website,
                appearOffline);
            // The stored user info and the change notification are updated only when the server
            // reports success. They are rebuilt from the result and keep the existing user Id.
            if ((result != null) && result.IsSuccess)
            {
                // The settings are written before listeners are notified, so a listener that reads
                // the stored user info sees the new values.
                await _settingsService.SetCurrentUserInfo(ct, new UserData(result, user.Id));
                _userChanged.OnNext();
            }

            return result;
        }

        public Task<UsersData> GetFollowers(CancellationToken ct, string username)
        {
            return _repositoryProvider.GetFollowers(ct, username);
        }

        public Task<UsersData> GetFollowing(CancellationToken ct, string username)
        {
            return _repositoryProvider.GetFollowing(ct, username);
        }

        public Task<UsersData> GetUsersByUrl(CancellationToken ct, string url)
        {
            return _repositoryProvider.GetUsersByUrl(ct, url);
        }

        /// <summary>
        /// Updates the user's profile pic
        /// </summary>
        public async Task<UpdateImageResultData> UpdateProfilePic(CancellationToken ct, StorageFile image)
        {
            var bytes = await image.GetImageBytes(ct, 0, true);
            var result = await _repositoryProvider.UpdateUserProfilePic(ct, Convert.ToBase64String(bytes));

            // The notification is raised whether or not the returned result reports success. It is
            // skipped only if the upload throws.
            _userChanged.OnNext();
            return result;
        }

        /// <summary>
        /// Updates the user's background
        /// </summary>
        public async Task<UpdateImageResultData> UpdateBackground(CancellationToken ct, StorageFile image)
        {
            var bytes = await image.GetImageBytes(ct, BusinessConstants.MaximumImageHeight, true);
            var result = await _repositoryProvider.UpdateUserBackground(ct, Convert.ToBase64String(bytes));

            // Just like the profile picture, this notifies listeners whatever the result says,
            // unless the upload throws.
            _userChanged.OnNext();
            return result;
        }

        /// <summary>
        /// Gets an observable for user change notifications.
        /// </summary>
        public IObservable<Unit> ObserveUserChanged()
        {
            return _userChanged;
        }

        public void Dispose()
        {
            _subscriptions.Dispose();
        }

        /// <summary>
        /// Updates the user's username.
        /// </summary>
        /// <param name="password">The user's password.</param>
        public async Task<UpdateResultData> UpdateUsername(CancellationToken ct, string newUsername, string password)
        {
            // The value returned by GetCurrentUserId is passed on as the current username.
            var currentUsername = await _authenticationService.GetCurrentUserId(ct);

            var result = await _repositoryProvider.UpdateUsername(ct, currentUsername, newUsername, password);

            // Re-authentication uses the new username with the supplied password, and only after a
            // successful result.
            await ReAuthenticateUserWithUpdatedInfo(ct, result, newUsername, password);

            return result;
        }

        /// <summary>
        /// Updates the user's password.
        /// </summary>
        public async Task<UpdateResultData> UpdatePassword(CancellationToken ct, string newPassword, string password, string confirmPassword)
        {
            var currentUsername = await _authenticationService.GetCurrentUserId(ct);
            var currentUser = await _authenticationService.GetCurrentUser(ct);
            var currentPassword = currentUser.Username;
            // The trailing true is passed to the repository unchanged.
            var result = await _repositoryProvider.UpdatePassword(ct, currentUsername, newPassword, password, confirmPassword, true);

            // Passes the current user's Username together with the new password to
            // re-authentication.
            await ReAuthenticateUserWithUpdatedInfo(ct, result, currentPassword, newPassword);

            return result;
        }

        /// <summary>
        /// Updates the user's email address.
        /// </summary>
        public async Task<UpdateResultData> UpdateEmail(CancellationToken ct, string newEmail, string password, string confirmEmail)
        {
            var currentUsername = await _authenticationService.GetCurrentUserId(ct);
            var currentUser = await _authenticationService.GetCurrentUser(ct);
            var currentPassword = currentUser.Username;
            var result = await _repositoryProvider.UpdateEmail(ct, currentUsername, newEmail, confirmEmail, password);

            // Passes the current user's Username and the supplied password, since the password
            // does not change with the email.
            await ReAuthenticateUserWithUpdatedInfo(ct, result, currentPassword, password);

            return result;
        }

        /// <summary>
        /// Re-Authenticates the user after the update was made with the newly updated info and notifies other components
        /// that the user changed
        /// </summary>
        private async Task ReAuthenticateUserWithUpdatedInfo(CancellationToken ct, UpdateResultData result,
            string currentUsername, string currentPassword)
        {
            // Nothing happens for a null or unsuccessful result: no re-authentication and no
            // notification. The listeners hear about the change only after re-authentication
            // completes without throwing.
            if ((result != null) && result.IsSuccess)
            {
                await _authenticationService.ReAuthenticateAfterUserCredentialsChange(ct, currentUsername, currentPassword);
                _userChanged.OnNext();
            }
        }
    }
}
