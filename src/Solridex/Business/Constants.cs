/*
 * Shared constants: API base addresses, repository names, server error codes, request field lists,
 * action names, filter names and text templates filled by string formatting. Nested static classes
 * group related values. Most are const and so are copied into callers at compile time, while the
 * error-code arrays and Legacy.InvalidSession are static readonly and are read at run time.
 */
namespace Solridex.Business
{
	public static class Constants
	{
		/// <summary>
		/// Each base address has a repository name constant below.
		/// </summary>
		public const string SolridexV3AndV2ApiUri = "https://www.solridex.com";
		public const string SolridexV4ApiUri = "https://api.solridex.com";
		public const string GoogleApiUri = "https://www.googleapis.com";
		
		// Make sure to keep these names consistent with the name of the repository in Enterprise
		public const string V4RepositoryName = "V4Repository";
		public const string V3AndV2RepositoryName = "V3AndV2Repository";
		public const string GoogleRepositoryName = "GoogleRepository";

		/// <summary>
		/// Current codes lie in the 1000 range; the older codes in the 400 range are kept in
		/// Legacy.
		/// </summary>
		public static class ErrorCodes
		{
			public const int InvalidApiEndpoint = 1001;

			public const int InvalidParameterValue = 1005;
			public const int QueryParameterMissing = 1006;

			public const int UserNotFound = 1014;

			public const int UserNotLoggedIn = 1018;

			public const int StoryPartNotFound = 1020;

			public const int PermissionDeniedChangingProfile = 1025;

			public const int FollowLimitReached = 1032;
			public const int CannotInteractWithUser = 1033;

			public const int MaintenanceInternalError = 1054;

			public const int PermissionDeniedChangingEmail = 1073;

			public const int FeaturedDisabledAfterSuspension = 1090;

			public const int PermissionDeniedUnlinkAccount = 1091;

			public const int FollowUnfollowFailed = 1093;	// Also seen as a generic error in attempt to combine all error codes

			public const int CommentFailed = 1105;		// Generic "Comment Failed" error code
			public const int CommentsDisabledForStory = 1106;		// Occurs when posting a comment to a part belonging to a story with comments disabled
			public const int CommentNotFound = 1107;	// Should only occur when using the /comments/:id/delete endpoint for an invalid (non-existent) comment
			public const int InvalidComment = 1114;		// Occurs when comment is too small, too big, or contains an invalid word (see server-side implementations or the underlying Metadata exception messages for more detail)

			/// <summary>
			/// Codes always treated as generic errors: the legacy (462) and current (1006)
			/// missing-query-parameter codes, plus 1001 for an invalid endpoint.
			/// </summary>
			public static readonly int[] ErrorCodesAlwaysConsideredAsGenericErrors = { Constants.ErrorCodes.Legacy.QueryParameterMissing, Constants.ErrorCodes.QueryParameterMissing, Constants.ErrorCodes.InvalidApiEndpoint };

			/// <summary>
			/// Seven codes in ascending order, with literal codes interleaved with
			/// Legacy.QueryParameterMissing (462) and Legacy.InvalidSession (464).
			/// </summary>
			public static readonly int[] LegacyHttpStatusErrorCodes = { 428, Legacy.QueryParameterMissing, 463, Legacy.InvalidSession, 465, 467, 470 };

			/// <summary>
			/// Legacy names repeat current ones, so QueryParameterMissing is 462 here but 1006
			/// above; qualify with Legacy to get these.
			/// </summary>
			public static class Legacy
			{
				public const int QueryParameterMissing = 462;

				public static readonly int InvalidSession = 464;
			}
		}

		/// <summary>
		/// Single-letter gender codes; GenderString below holds the matching words, member for
		/// member.
		/// </summary>
		public static class GenderType
		{
			public const string Male = "M";
			public const string Female = "F";
			public const string Other = "O";
			public const string Unknown = "X";
		}

		public static class GenderString
		{
			public const string Male = "Male";
			public const string Female = "Female";
			public const string Other = "Other";
			public const string Unknown = "Unknown";
		}

		/// <summary>
		/// Field lists in which parentheses name the inner fields of an outer field, as in
		/// stories(id,story_text_url,cover).
		/// </summary>
		public static class StoryFieldsType
		{
			public const string MultipleStoriesUrl = "stories(story_text_url)";
			public const string StoriesForDownload = "stories(id,story_text_url,cover)";
			public const string SingleStoryUrl = "story_text_url";
		}

		public static class PartFieldsType
		{
			public const string SinglePartUrl = "text_url";
		}

		/// <summary>
		/// Snake_case action names, one for each ignore-related operation.
		/// </summary>
		public static class IgnoreUserActionType
		{
			public const string IgnoreUser = "ignore_user";
			public const string UnignoreUser = "unignore_user";
			public const string GetIgnored = "get_ignored";
			public const string GetIgnoredBy = "get_ignored_by";
			public const string UsersCanInteract = "users_can_interact";
		}

		public static class ReportButtonActionType
		{
			public const string Mute = "mute";
		}

		/// <summary>
		/// Node kind names; EditText is camelCase, unlike the other, lowercase names.
		/// </summary>
		public static class SupportNodeType
		{
			public const string Text = "text";
			public const string Url = "url";
			public const string Checkmark = "checkmark";
			public const string EditText = "editText";
			public const string Button = "button";
		}

		/// <summary>
		/// Document type names; Following and FollowingUser differ only by the _user suffix.
		/// </summary>
		public static class DocumentType
		{
			public const string Story = "story";
			public const string User = "user";
			public const string Tag = "tag";
			public const string Mixed = "mixed";
			public const string Following = "following";
			public const string FollowingUser = "following_user";
		}

		public static class ListType
		{
			public const string Stories = "stories";
			public const string Users = "users";
			public const string Categories = "categories";
			public const string Tags = "tags";
		}

		public static class AuthenticationType
		{
			public const string Solridex = "solridex";
			public const string Facebook = "facebook";
		}

		/// <summary>
		/// Eight filter names, all lowercase single words.
		/// </summary>
		public static class FilterType
		{
			public const string Hot = "hot";
			public const string New = "new";
			public const string Featured = "featured";
			public const string Recommended = "recommended";
			public const string Undiscovered = "undiscovered";
			public const string Complete = "complete";
			public const string Sample = "sample";
			public const string Onboarding = "onboarding";
		}

		/// <summary>
		/// Facebook sign-in settings: the app id and a URI with the ms-app scheme.
		/// </summary>
		public static class Facebook
		{
			public const string AppId = "FACEBOOK_APP_ID";
			public const string PackageSecurityIdUrl = "ms-app://PACKAGE_SECURITY_ID";
		}

		/// <summary>
		/// Name under which recent searches are persisted.
		/// </summary>
		public const string RecentSearchesPersisterName = "RecentSearches";

		/// <summary>
		/// Each format has one {0} slot, filled by string.Format; the three YouTube formats all
		/// take a video id.
		/// </summary>
		public const string SolridexReadingListUriStringFormat = "https://www.solridex.com/list/{0}";
		public const string SolridexStoryUriStringFormat = "https://www.solridex.com/story/{0}";
		public const string YoutubeUriStringFormat = "https://www.youtube.com/watch?v={0}";
		public const string YoutubePlayerStringFormat = "https://www.youtube.com/embed/{0}";
		public const string YoutubeThumbnailUriStringFormat = "https://img.youtube.com/vi/{0}/default.jpg";

		/// <summary>
		/// Field names for notifications: the unread total and the feed.
		/// </summary>
		public const string NotificationsUnreadTotalCountFieldName = "unreadTotal";
		public const string NotificationsFeedFieldName = "feed";

		/// <summary>
		/// Nested field list that selects only the id of each thread's recent message, in the same
		/// name(inner) form as StoryFieldsType.
		/// </summary>
		public const string InboxFetchOnlyMessageIDFieldName = "threads(recentMessage(id))";

		/// <summary>
		/// Report templates whose slots count up from {0}, so Story needs two arguments and Comment
		/// four, in the order named.
		/// </summary>
		public static class ReportStringFormatType
		{
			public const string User = "Reported User's Profile: {0}";
			public const string Story = "Reported Story: {0} Reported User's Profile: {1}";
			public const string Comment = "Commenter: {0} Comment: {1} Reported User's Profile: {2} Deeplink to Comment: {3}";
		}

		/// <summary>
		/// Subject lines, one for each kind of reported item; Message and Media have no template in
		/// ReportStringFormatType.
		/// </summary>
		public static class TicketSubjectType
		{
			public const string User = "User Report";
			public const string Message = "Message Report";
			public const string Comment = "Comment Report";
			public const string Story = "Story Report";
			public const string Media = "Media Report";
		}
	}
}
