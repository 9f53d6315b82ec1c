/*
 * Central store of fixed values that other code reads by name: string keys for settings, session
 * and navigation data, length and count limits, allowed file types and languages, and nested
 * classes that group keys by feature. Nothing here holds state or runs logic; only the readonly
 * set, the arrays and the TimeSpan are built at runtime. Const values are copied into every
 * assembly that uses them when it is built, so changing one means rebuilding those assemblies.
 */
using System;
using System.Collections.Generic;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;

namespace Solridex.Business
{
    public static class BusinessConstants
    {
        /// <summary>
        /// Other code matches on the string value, not the member name, so changing a value breaks
        /// every lookup made with the old text.
        /// </summary>
        public const string UserSessionToken = "UserSessionToken";
        public const string User = "User";
        public const string UserId = "UserId";
        public const string Uuid = "Uuid";
        public const string WindowsStoryCreationSource = "Windows";
        /// <summary>
        /// A single line feed; text that uses "\r\n" would leave a trailing "\r" on each piece when
        /// split on this separator.
        /// </summary>
        public const string StoryTextParagraphSeparator = "\n";
        public const string LastConversationUsername = "LastConversationUsername";
        public const string UserCredentialsValidationPropertyName = "Username";
        public const string PasswordCredentialsValidationPropertyName = "Password";
        public const string EmailCredentialsValidationPropertyName = "Email";
        public const string GetStartedShown = "GetStartedShown";
        public const string LastReadBook = "LastReadBook";
        public const string LastSelectedNewsTab = "LastSelectedNewsTab";
        public const string IsInManageMode = "IsInManageMode";
        public const string FacebookSessionToken = "FacebookSessionToken";
        /// <summary>
        /// Story tags range from at least 5 up to a default maximum of 20.
        /// </summary>
        public const int DefaultMaxStoryTagsCount = 20;
        public const int MinimumStoryTagsCount = 5;
        public const int GetStartedMinimumStories = 3;
        public const string RootCategoryName = "Home";
        public const string BusinessCategories = "BusinessCategories";
        public const string TagCategories = "TagCategories";
        public const string AuthorizationToken = "YOUR_AUTHORIZATION_TOKEN";
        public const string AuthorizationBearerToken = "bearer YOUR_AUTHORIZATION_TOKEN";
        public const string GoogleApiKey = "YOUR_GOOGLE_API_KEY";
        public const string InterstitialUserType = "recommended_users";
        public const string InterstitialStoryType = "recommended_stories";
        /// <summary>
        /// General input and story descriptions share the 2000-character limit; titles allow only
        /// 80.
        /// </summary>
        public const int DefaultTextInputCharacterLimit = 2000;
        public const int StoryDescriptionCharacterLimit = 2000;
        public const int StoryTitleCharacterLimit = 80;
        /// <summary>
        /// A manual inbox refresh asks for 20 messages by default, and 50 is the ceiling for a
        /// larger request.
        /// </summary>
        public const int DefaultInboxMessagesToFetchOnManualRefreshLimit = 20;
        public const int MaxInboxMessagesToFetchOnManualRefreshLimit = 50;
        public const int MaximumImageHeight = 800;
        public const string IsMenuOpen = "MenuOpen";
        public const string SolridexOfficialAccount = "solridex";

        /// <summary>
        /// A HashSet gives constant-time membership checks, and any FeedDataType not listed here is
        /// outside the set.
        /// </summary>
        public static readonly HashSet<FeedDataType> IncludedFeedItemTypes = new HashSet<FeedDataType>
        {
            FeedDataType.Comment,
            FeedDataType.InlineComment,
            FeedDataType.Follow,
            FeedDataType.Upload,
            FeedDataType.Vote,
            FeedDataType.Library,
            FeedDataType.Message,
            FeedDataType.Placeholder,
        };

        /// <summary>
        /// Extensions are lower-case and include the leading dot, so an ordinal comparison against
        /// ".JPG" would not match.
        /// </summary>
        public static readonly string[] ImagePickerAllowedFileTypes = new[] { ".jpg", ".jpeg", ".png" };

        /// <summary>
        /// Upper-case two-letter codes; the trailing comma adds no entry, so the array holds five
        /// items.
        /// </summary>
        public static readonly string[] SupportedLanguages = new[] { "EN", "DE", "ES", "FR", "IT", };

        public static class ReadingPreferences
        {
            /// <summary>
            /// Font size moves in steps of 2 between 4 and 52. From the default of 20 that gives 16
            /// steps up to 52 and 8 steps down to 4, and stepping from the default can never reach
            /// an odd size.
            /// </summary>
            public const int MaximumFontSize = 52;
            public const int MinimumFontSize = 4;
            public const int FontSizeStep = 2;
            public const int DefaultFontSize = 20;
            public const ReadingColorPalette DefaultColorPalette = ReadingColorPalette.Light;
            /// <summary>
            /// The default family also appears in ReadingFonts, so the default is one of the
            /// offered choices.
            /// </summary>
            public const string DefaultFontFamily = "Times New Roman";
            public const bool DefaultIsOrientationLocked = false;
            public const bool DefaultIsInlineComment = false;
            public const ReadingMode DefaultMode = ReadingMode.Scrolling;
            public const bool DefaultIsAutoScrolling = false;
            /// <summary>
            /// FontFamilyKey's value is "FontName", and AutoScrolling lacks the Key suffix, so
            /// match on the string values rather than the member names.
            /// </summary>
            public const string FontSizeKey = "FontSize";
            public const string ColorPaletteKey = "ColorPalette";
            public const string FontFamilyKey = "FontName";
            public const string OrientationLockKey = "OrientationLock";
            public const string InlineCommentKey = "InlineComment";
            public const string ReadingModeKey = "ReadingMode";
            public const string AutoScrolling = "AutoScrolling";

            /// <summary>
            /// One-second window for throttling saves of reading progress.
            /// </summary>
            public static readonly TimeSpan SaveReadingProgressThrottleTime = TimeSpan.FromSeconds(1);
            public static readonly string[] ReadingFonts = { "Arial", "Calibri", "Courier New", "Georgia", "Helvetica", "Segoe UI", "Times New Roman" };
        }

        public static class BackgroundTransfer
        {
            public const string StoryId = "StoryId";
            /// <summary>
            /// The value is "TransferType", not "Type".
            /// </summary>
            public const string Type = "TransferType";
            public const string StoryCover = "StoryCover";
            public const string StoryFile = "StoryFile";
        }

        public static class CategoryRoles
        {
            public const string Writing = "writing";
            public const string Searching = "searching";
            public const string OnBoarding = "onboarding";
        }

        public static class Continuation
        {
            public static class Keys
            {
                public const string Page = "Page";
                public const string EditProfilePictureType = "EditProfilePictureType";
            }

            public static class Values
            {
                public const string EditStoryPart = "EditStoryPart";
                public const string CreateStory = "CreateStory";
                public const string Profile = "Profile";
                public const string EditProfile = "EditProfile";
            }
        }

        public static class LanguageSettings
        {
            public const string CurrentLanguage = "CurrentLanguage";
        }

        public static class StoryPartParagraphAttributes
        {
            /// <summary>
            /// Attribute names on story paragraphs; all of them except style carry the data-
            /// prefix.
            /// </summary>
            public const string Id = "data-p-id";
            public const string VideoSource = "data-video-source";
            public const string VideoId = "data-video-id";
            public const string MediaType = "data-media-type";
            public const string PreviewImage = "data-preview-image";
            public const string Style = "style";
            public const string ImageLayout = "data-image-layout";
        }

        public static class StoryPartParagraphMediaType
        {
            /// <summary>
            /// Expected contents of the data-media-type attribute.
            /// </summary>
            public const string Video = "video";
            public const string Image = "image";
        }

        /// <summary>
        /// These identifiers are opaque strings. Several nested classes repeat the same values,
        /// such as Reason and RequestType, so editing one copy leaves the others unchanged.
        /// </summary>
        public static class ZendeskFields
        {
            public const string RequesterEmail = "requester_id";
            public const string Requester = "20965525";
            public const string Platform = "21519886";
            public const string Locale = "22708604";
            public const string DeviceModel = "22874810";
            public const string OsVersion = "22874820";
            public const string AppVersion = "22874860";

            /// <summary>
            /// Human-readable labels, unlike the numeric identifiers above.
            /// </summary>
            public const string ReportedUserProfile = "Reported User's Profile";
            public const string ReportedStory = "Reported Story";
            public const string ReportedCommentBody = "Reported Comment Body";
            public const string ReportedCommentId = "Reported Comment ID";
            public const string ReportedCommentDeepLink = "Reported Comment Deeplink";

            public static class Content
            {
                public const string StoryLanguage = "22709904";
                public const string InappropriateContentType = "22875390";
                public const string RequestType = "21523158";
            }

            public static class Comments
            {
                public const string Reason = "22875340";
                public const string RequestType = "21523158";
            }

            public static class Profile
            {
                public const string Reason = "22875340";
                public const string RequestType = "21523158";
            }

            public static class Message
            {
                public const string Reason = "22875340";
                public const string RequestType = "21523158";
            }

            public static class ReportType
            {
                /// <summary>
                /// ReportType holds the category label and ReportSubject the subject line for each
                /// of the four report kinds: user, story, comment and message.
                /// </summary>
                public const string UserType = "Reported Users";
                public const string StoryType = "Inappropriate Content";
                public const string CommentType = "Inappropriate Comments";
                public const string MessageType = "Inappropriate Message";
            }

            public static class ReportSubject
            {
                public const string UserSubject = "User Report";
                public const string StorySubject = "Story Report";
                public const string CommentSubject = "Comment Report";
                public const string MessageSubject = "Message Report";
            }
        }
    }
}
