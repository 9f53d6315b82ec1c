using System;
using System.Reactive;
using System.Threading;
using System.Threading.Tasks;

namespace Solridex.Business.Contracts {
    /// <remarks/>
    public interface IProfileService {
        /// <summary>
        /// Looks up a profile by username.
        /// </summary>
        Task<UserData> GetUser(CancellationToken ct, string username);
        /// <summary>
        /// Unlike the published-only call below, this returns all of the user's stories.
        /// </summary>
        Task<StoriesData> GetAllUserStories(CancellationToken ct, string username, int? offset = null, int? limit = null);
        Task<StoriesData> GetPublishedUserStories(CancellationToken ct, string username, int? offset = null, int? limit = null);
        Task<MessagesData> GetPublicMessages(CancellationToken ct, string username);
        /// <summary>
        /// Posts to the named user's public message board.
        /// </summary>
        Task<MessageData> PostPublicMessage(CancellationToken ct, string username, string message);
        /// <summary>
        /// Posts as the current user; broadcastToFollowers also sends it to followers.
        /// </summary>
        Task<MessageData> PostPublicMessage(CancellationToken ct, string message, bool broadcastToFollowers = false);
        Task<FeedsData> GetActivity(CancellationToken ct, string username, int? limit = null);
        /// <summary>
        /// Follows a next-page URL from an earlier activity response.
        /// </summary>
        Task<FeedsData> GetActivityFromUrl(CancellationToken ct, string url);
        /// <summary>
        /// One activity event of the user, looked up by its event id.
        /// </summary>
        /// <summary>
        /// A user's activity, read page after page (of pageSize items) until it holds at least
        /// minimumItemCount items of a known type or there is no next page.
        /// </summary>
        Task<FeedsData> GetFilteredActivity(CancellationToken ct, string username, int minimumItemCount, int pageSize);
        /// <summary>
        /// The next pages of GetFilteredActivity, from a page's next url.
        /// </summary>
        Task<FeedsData> GetFilteredActivityFromUrl(CancellationToken ct, string url, int minimumItemCount);
        Task<FeedData> GetEventActivity(CancellationToken ct, string username, string eventId);
        Task<ReadingListsData> GetReadingLists(CancellationToken ct, string username, int? offset = null, int? limit = null);
        /// <summary>
        /// toggleSourceList tells which user list started the follow, so that list can update.
        /// </summary>
        Task<FollowPeopleResultData> FollowUser(CancellationToken ct, string usernameOfUserToFollow, Solridex.Business.Entities.UserListType? toggleSourceList = null);
        Task<FollowPeopleResultData> UnFollowUser(CancellationToken ct, string usernameOfUserToUnFollow, Solridex.Business.Entities.UserListType? toggleSourceList = null);
        /// <summary>
        /// Emits follow and unfollow changes made through this service.
        /// </summary>
        /// <summary>
        /// Follows (follow true) or unfollows a user; toggleSourceList as for FollowUser.
        /// </summary>
        Task<FollowPeopleResultData> ToggleFollowPeople(CancellationToken ct, bool follow, string username, Solridex.Business.Entities.UserListType? toggleSourceList = null);
        /// <summary>
        /// Drops the cached followers and following lists of a user, so they are read again.
        /// </summary>
        Task ClearCacheForFollow(CancellationToken ct, string username);
        IObservable<Solridex.Business.Entities.UserFollowStateChangeInfo> ObserveUserFollowStateChanged();
        /// <summary>
        /// Null arguments leave the matching profile fields unchanged.
        /// </summary>
        Task<UserData> UpdateProfile(CancellationToken ct, string name = null, bool? showName = null, DateTimeOffset? birthdate = null, bool? showAge = null, string gender = null, string language = null, string location = null, string locale = null, string fbAccessToken = null, string status = null, string description = null, Windows.Storage.StorageFile avatar = null, string website = null, bool? appearOffline = null, Windows.Storage.StorageFile backgroundImage = null);
        Task<UpdateImageResultData> UpdateProfilePic(CancellationToken ct, Windows.Storage.StorageFile image);
        Task<UpdateImageResultData> UpdateBackground(CancellationToken ct, Windows.Storage.StorageFile image);
        /// <summary>
        /// First page of followers; further pages come through GetUsersByUrl.
        /// </summary>
        Task<UsersData> GetFollowers(CancellationToken ct, string username);
        Task<UsersData> GetFollowing(CancellationToken ct, string username);
        Task<UsersData> GetUsersByUrl(CancellationToken ct, string url);
        IObservable<Unit> ObserveUserChanged();
        /// <summary>
        /// Account changes take the current password for confirmation.
        /// </summary>
        Task<UpdateResultData> UpdateUsername(CancellationToken ct, string newUsername, string password);
        /// <summary>
        /// The new password and its confirmation are passed together with the current password.
        /// </summary>
        Task<UpdateResultData> UpdatePassword(CancellationToken ct, string newPassword, string password, string confirmPassword);
        /// <summary>
        /// The new email and its confirmation are passed together with the current password.
        /// </summary>
        Task<UpdateResultData> UpdateEmail(CancellationToken ct, string newEmail, string password, string confirmEmail);
    }
}
