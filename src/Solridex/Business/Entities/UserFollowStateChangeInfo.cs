using velneNex.Umbrella;

namespace Solridex.Business.Entities
{
    /// <summary>
    /// Whether the current user follows a user after a follow or unfollow attempt, and the list
    /// the attempt came from (so that list does not react to its own change).
    /// </summary>
    [Immutable]
    public class UserFollowStateChangeInfo
    {
        public UserFollowStateChangeInfo(string targetUsername, bool isFollowingUser, UserListType? changeSource)
        {
            this.TargetUsername = targetUsername;
            this.IsFollowingUser = isFollowingUser;
            this.ChangeSource = changeSource;
        }

        public string TargetUsername { get; }

        public bool IsFollowingUser { get; }

        /// <summary>
        /// The list the change was made from; null when it came from elsewhere (e.g. a profile).
        /// </summary>
        public UserListType? ChangeSource { get; }

        /// <summary>
        /// Whether the change is about the given user; usernames compare without regard to case.
        /// </summary>
        public bool IsStateChangeTargetingUser(string username)
        {
            return username != null && string.Equals(TargetUsername, username, System.StringComparison.OrdinalIgnoreCase);
        }
    }
}
