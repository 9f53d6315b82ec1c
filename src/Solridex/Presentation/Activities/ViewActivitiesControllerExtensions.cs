/*
 * Turns typed calls into view-activity requests. Each extension method packs a fixed activity name
 * into a ViewActivityRequest, plus a string-keyed dictionary of its arguments if it takes any, and
 * hands it to the controller's Start along with the caller's cancellation token. Nothing is stored
 * here and no method calls another, so calls can come in any order; any sequencing or stacking of
 * activities is left to the controller. The name string and the dictionary keys are the only link
 * between a caller and the activity that reads the request, so changing either means changing the
 * receiving side to match. Some methods return Task<IViewActivityInstance> and some only Task,
 * which decides whether a caller can reach the started instance.
 */
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Content.Search;
// NO_LOCALIZATION: Activity definition names

namespace Solridex.Presentation.Activities {
    /// <summary>
    /// Every member has the same shape: controller.Start(ct, new ViewActivityRequest(name[,
    /// parameters])). Methods without arguments use the one-argument request constructor, so no
    /// dictionary is built for them. The controller is not checked for null here, so calling one of
    /// these extensions on a null reference throws NullReferenceException when Start is invoked.
    /// </summary>
    public static class ViewActivitiesControllerExtensions {
        // Account
        public static Task<IViewActivityInstance> ShowAuthentication(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "Authentication"));

        // Discover Hubs
        public static Task<IViewActivityInstance> ShowDiscover(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "Discover"));
        /// <summary>
        /// This overload keeps the activity name "Discover" and adds the category under "Entity".
        /// ShowDiscoverCategory below sends the same key with a different name, so which activity
        /// opens depends only on the name string, not on the argument.
        /// </summary>
        public static Task<IViewActivityInstance> ShowDiscover(this IViewActivitiesController controller, CancellationToken ct, Category category) => controller.Start(ct, new ViewActivityRequest( "Discover", new Dictionary<string, object> { { "Entity", category } }));
        /// <summary>
        /// Sends the same single-entry dictionary as the category overload of ShowDiscover above;
        /// only the name "DiscoverCategory" sets the two requests apart.
        /// </summary>
        public static Task<IViewActivityInstance> ShowDiscoverCategory(this IViewActivitiesController controller, CancellationToken ct, Category category) => controller.Start(ct, new ViewActivityRequest( "DiscoverCategory", new Dictionary<string, object> { { "Entity", category } }));
        /// <summary>
        /// Pickers without arguments send only their name, so whatever the picker needs is not
        /// carried in the request.
        /// </summary>
        public static Task<IViewActivityInstance> ShowDiscoverContextPicker(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "DiscoverContextPicker"));
        public static Task<IViewActivityInstance> ShowLanguagesPicker(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "LanguagesPicker"));
        /// <summary>
        /// The section goes under "DiscoverSectionData" rather than the "Entity" key that most
        /// single-argument methods here use, so the receiving activity must read that exact key.
        /// </summary>
        public static Task<IViewActivityInstance> ShowDiscoverSectionDetails(this IViewActivitiesController controller, CancellationToken ct, DiscoverSectionData section) => controller.Start(ct, new ViewActivityRequest( "DiscoverSectionDetails", new Dictionary<string, object> { { "DiscoverSectionData", section } }));

        // Get Started (Onboarding)
        public static Task<IViewActivityInstance> ShowGetStarted(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "GetStarted"));

        // Diagnostics
        public static Task ShowDiagnostics(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "Diagnostics"));
        /// <summary>
        /// Sends the whole string "Diagnostics_ViewActivitiesController", suffix included, as the
        /// activity name; the method name repeats it after Show.
        /// </summary>
        public static Task ShowDiagnostics_ViewActivitiesController(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "Diagnostics_ViewActivitiesController"));
        /// <summary>
        /// Like the other diagnostics entries, this returns plain Task, so a caller can await Start
        /// but gets no IViewActivityInstance back through this signature.
        /// </summary>
        public static Task ShowDiagLogging(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "DiagLogging"));
        public static Task ShowDiagPerformance(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "DiagPerformance"));
        public static Task ShowStyleGuideDiagnostics(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "StyleGuideDiagnostics"));

        // Library Lists
        public static Task ShowLibrary(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest( "Library"));
        /// <summary>
        /// The array is added as a single value under "SortCategories". A null array is stored as a
        /// null value rather than rejected here.
        /// </summary>
        public static Task<IViewActivityInstance> ShowSortLibraryPicker(this IViewActivitiesController controller, CancellationToken ct, SortCategory[] categories) => controller.Start(ct, new ViewActivityRequest( "SortLibraryPicker", new Dictionary<string, object> { {  "SortCategories", categories } }));
        /// <summary>
        /// Both keys are always added, even with the defaults. A call with no optional arguments
        /// yields SelectedCategory = null and Role = "", so the receiver finds the keys present
        /// with those values rather than absent.
        /// </summary>
        public static Task<IViewActivityInstance> ShowCategoryPicker(this IViewActivitiesController controller, CancellationToken ct, SimpleCategory selectedCategory = null, string role = "") => controller.Start(ct, new ViewActivityRequest( "CategoryPicker", new Dictionary<string, object> { { "SelectedCategory", selectedCategory }, { "Role", role } }));
        public static Task<IViewActivityInstance> ShowStoryLicensePicker(this IViewActivitiesController controller, CancellationToken ct, StoryLicenseKind storyLicense) => controller.Start(ct, new ViewActivityRequest( "StoryLicensePicker", new Dictionary<string, object> { { "StoryLicense", storyLicense } }));
        /// <summary>
        /// tags defaults to null and the "Tags" entry is added with that value anyway, so omitting
        /// the argument and passing null build the same request.
        /// </summary>
        public static Task<IViewActivityInstance> ShowStoryTagsPicker(this IViewActivitiesController controller, CancellationToken ct, string[] tags = null) => controller.Start(ct, new ViewActivityRequest( "StoryTagsPicker", new Dictionary<string, object> { { "Tags", tags } }));

        // Story viewing
        public static Task ShowStoryReading(this IViewActivitiesController controller, CancellationToken ct, StoryData story, ReadingPosition readingPosition = null, bool isPreview = false) => controller.Start(ct, new ViewActivityRequest( "StoryReading", new Dictionary<string, object> { { "Entity", story }, { "IsPreview", isPreview }, { "ReadingPosition", readingPosition } }));
        /// <summary>
        /// Uses the keys "Story" and "SelectedPart". The story-managing methods below put a
        /// StoryData under "StoryData" and StoryReading puts it under "Entity", so the same kind of
        /// object travels under three different keys depending on the activity.
        /// </summary>
        public static Task ShowStoryPartPicker(this IViewActivitiesController controller, CancellationToken ct, StoryData story, PartData selectedPart) => controller.Start(ct, new ViewActivityRequest( "StoryPartPicker", new Dictionary<string, object> { { "Story", story}, { "SelectedPart", selectedPart } }));
        /// <summary>
        /// Returns the instance, unlike ShowStoryReading and ShowStoryPartPicker just above, which
        /// are declared as plain Task.
        /// </summary>
        public static Task<IViewActivityInstance> ShowStory(this IViewActivitiesController controller, CancellationToken ct, StoryData story) => controller.Start(ct, new ViewActivityRequest( "Story", new Dictionary<string, object> { { "StoryData", story } }));

        // Story Managing
        public static Task<IViewActivityInstance> ShowEditStories(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("EditStories"));
        /// <summary>
        /// The story-managing methods drop the Show prefix but follow the same pattern. EditStory,
        /// EditStoryMissingInformation and ReorderStoryParts build identical one-entry dictionaries
        /// and differ only in the activity name.
        /// </summary>
        public static Task<IViewActivityInstance> EditStory(this IViewActivitiesController controller, CancellationToken ct, StoryData story) => controller.Start(ct, new ViewActivityRequest("EditStory", new Dictionary<string, object> { { "StoryData", story } }));
        public static Task<IViewActivityInstance> EditStoryMissingInformation(this IViewActivitiesController controller, CancellationToken ct, StoryData story) => controller.Start(ct, new ViewActivityRequest("EditStoryMissingInformation", new Dictionary<string, object> { { "StoryData", story } }));
        /// <summary>
        /// The more-info object is added as is under "MoreInfo"; a null argument becomes a null
        /// entry rather than an error.
        /// </summary>
        public static Task<IViewActivityInstance> EditStoryMoreInfoPicker(this IViewActivitiesController controller, CancellationToken ct, StoryMoreInfoData moreInfo) => controller.Start(ct, new ViewActivityRequest("EditStoryMoreInfoPicker", new Dictionary<string, object> { { "MoreInfo", moreInfo } }));
        /// <summary>
        /// All three entries are always sent: given only a title, the request carries Information =
        /// "" and AcceptsReturn = false. The title has no default and is stored as given, including
        /// null.
        /// </summary>
        public static Task<IViewActivityInstance> EditInformationPicker(this IViewActivitiesController controller, CancellationToken ct, string title, string information = "", bool acceptsReturn = false) => controller.Start(ct, new ViewActivityRequest("EditInformationPicker", new Dictionary<string, object> { { "Title", title }, { "Information", information}, { "AcceptsReturn", acceptsReturn } }));
        /// <summary>
        /// Two-entry dictionary keyed "PartData" and "StoryData". The arguments come part first and
        /// story second, the reverse of the story-then-part order in ShowStoryPartPicker.
        /// </summary>
        public static Task<IViewActivityInstance> EditStoryPart(this IViewActivitiesController controller, CancellationToken ct, PartData part, StoryData story) => controller.Start(ct, new ViewActivityRequest("EditStoryPart", new Dictionary<string, object> { { "PartData", part }, { "StoryData", story } }));
        public static Task<IViewActivityInstance> ReorderStoryParts(this IViewActivitiesController controller, CancellationToken ct, StoryData story) => controller.Start(ct, new ViewActivityRequest("ReorderStoryParts", new Dictionary<string, object> { { "StoryData", story } }));

        // Tags
        public static Task<IViewActivityInstance> ShowTags(this IViewActivitiesController controller, CancellationToken ct, ApplicationFramework.Presentation.ParentedItem<TagItem, CategoryTagListViewModel>[] tags) => controller.Start(ct, new ViewActivityRequest("Tags", new Dictionary<string, object> { { "Entity", tags } }));

        // Story Parts
        public static Task<IViewActivityInstance> ShowStoryParts(this IViewActivitiesController controller, CancellationToken ct, StoryData story) => controller.Start(ct, new ViewActivityRequest("StoryParts", new Dictionary<string, object> { { "Entity", story } })); 

        // Report
        public static Task<IViewActivityInstance> ShowReport(this IViewActivitiesController controller, CancellationToken ct, ReportFlow flow) => controller.Start(ct, new ViewActivityRequest("Report", new Dictionary<string, object> { { "Entity", flow } }));

        // Reading lists Add
        public static Task<IViewActivityInstance> ShowAddToReadingLists(this IViewActivitiesController controller, CancellationToken ct, string[] storyIds, bool isFromLibrary) => controller.Start(ct, new ViewActivityRequest("AddToReadingLists", new Dictionary<string, object> { { "Entity", storyIds }, { "IsFromLibrary", isFromLibrary } }));

        // Follows
        public static Task<IViewActivityInstance> ShowFollow(this IViewActivitiesController controller, CancellationToken ct, string username, bool isFollowerTab) => controller.Start(ct, new ViewActivityRequest("Follow", new Dictionary<string, object> { { "Username", username }, { "IsFollowerTab", isFollowerTab } }));

        // Edit Account Settings
        public static Task<IViewActivityInstance> ShowChangeUsername(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("ChangeUsername"));
        /// <summary>
        /// These account-settings entries take no arguments, so nothing about the current account
        /// travels in the request.
        /// </summary>
        public static Task<IViewActivityInstance> ShowChangeEmail(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("ChangeEmail"));
        public static Task<IViewActivityInstance> ShowChangePassword(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("ChangePassword"));
        public static Task<IViewActivityInstance> ShowReadingPreferences(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("ReadingPreferences"));

        /// <summary>
        /// Settings, EditProfile, AccountSettings and About are declared as plain Task, unlike the
        /// four account entries just above, so their callers cannot reach the started instance
        /// through these methods.
        /// </summary>
        public static Task ShowSettings(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("Settings"));
        public static Task ShowEditProfile(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("EditProfile"));
        public static Task ShowAccountSettings(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("AccountSettings"));
        public static Task ShowAbout(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("About"));

        // Search
        public static Task<IViewActivityInstance> ShowSearch(this IViewActivitiesController controller, CancellationToken ct, string searchTerm) => controller.Start(ct, new ViewActivityRequest("Search", new Dictionary<string, object> { { "Entity", searchTerm } }));
        /// <summary>
        /// QuickSearch starts with no term, whereas Search above sends its term under "Entity"; a
        /// null searchTerm there is still added, as a null entry.
        /// </summary>
        public static Task<IViewActivityInstance> ShowQuickSearch(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("QuickSearch"));

        // Conversations
        public static Task<IViewActivityInstance> ShowPartComments(this IViewActivitiesController controller, CancellationToken ct, PartData part) => controller.Start(ct, new ViewActivityRequest("PartComments", new Dictionary<string, object> { { "Entity", part } }));

        // Profiles
        public static Task<IViewActivityInstance> ShowProfile(this IViewActivitiesController controller, CancellationToken ct, string username) => controller.Start(ct, new ViewActivityRequest("Profile", new Dictionary<string, object> { { "Entity", username } }));
        /// <summary>
        /// Both profile-post methods start the same "ProfileMessagePost" activity, and the boolean
        /// tells them apart. This one sends true and no "TargetUsername" key at all, so the
        /// receiver finds that key absent rather than null.
        /// </summary>
        public static Task<IViewActivityInstance> ShowProfileStatusUpdatePost(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("ProfileMessagePost", new Dictionary<string, object> { { "IsTargettingCurrentUserProfile", true } }));
        /// <summary>
        /// Sends false plus the target name. A null targetUsername still adds the key with a null
        /// value, unlike the current-user variant above, where the key is missing entirely.
        /// </summary>
        public static Task<IViewActivityInstance> ShowProfilePublicMessagePost(this IViewActivitiesController controller, CancellationToken ct, string targetUsername) => controller.Start(ct, new ViewActivityRequest("ProfileMessagePost", new Dictionary<string, object> { { "IsTargettingCurrentUserProfile", false }, { "TargetUsername", targetUsername } }));

        // Browser
        public static Task<IViewActivityInstance> ShowBrowser(this IViewActivitiesController controller, CancellationToken ct, System.Uri uri) => controller.Start(ct, new ViewActivityRequest("Browser", new Dictionary<string, object> { { "Uri", uri } }));

        // Reading List Details
        public static Task<IViewActivityInstance> ShowReadingListDetails(this IViewActivitiesController controller, CancellationToken ct, ReadingListData readingList) => controller.Start(ct, new ViewActivityRequest("ReadingListDetails", new Dictionary<string, object> { { "Entity", readingList } }));
        /// <summary>
        /// ReadingListDetails and AddStories both send the reading list under "Entity" and differ
        /// only in activity name, so the name string is all that decides between viewing the list
        /// and adding to it.
        /// </summary>
        public static Task<IViewActivityInstance> ShowAddStories(this IViewActivitiesController controller, CancellationToken ct, ReadingListData readingList) => controller.Start(ct, new ViewActivityRequest("AddStories", new Dictionary<string, object> { { "Entity", readingList } }));

        // News Hub
        public static Task<IViewActivityInstance> ShowNews(this IViewActivitiesController controller, CancellationToken ct, bool isTargetingSpecificConversation = false) => controller.Start(ct, new ViewActivityRequest("News", new Dictionary<string, object> { { "IsTargetingSpecificConversation", isTargetingSpecificConversation } }));
        /// <summary>
        /// ShowNews above always sends its flag, false when omitted, while this method passes the
        /// notification under "Entity" with no flag, so the two requests share no keys.
        /// </summary>
        public static Task<IViewActivityInstance> ShowNotificationDetails(this IViewActivitiesController controller, CancellationToken ct, Notification parentNotification) => controller.Start(ct, new ViewActivityRequest("NotificationDetails", new Dictionary<string, object> { { "Entity", parentNotification } }));

        // Media
        public static Task<IViewActivityInstance> ShowMedia(this IViewActivitiesController controller, CancellationToken ct, MediaItem[] mediaItems) => controller.Start(ct, new ViewActivityRequest("Media", new Dictionary<string, object> { { "Entity", mediaItems } }));

        // Media Viewer
        public static Task<IViewActivityInstance> ShowMediaViewer(this IViewActivitiesController controller, CancellationToken ct, MediaItem[] mediaItems, MediaItem selectedItem) => controller.Start(ct, new ViewActivityRequest("MediaViewer", new Dictionary<string, object> { { "Items", mediaItems }, { "SelectedItem", selectedItem } }));

        // Messages
        public static Task<IViewActivityInstance> ShowMessageRecipientPicker(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("MessageRecipientPicker"));

        // Private message thread (targetting public only)
        public static Task<IViewActivityInstance> ShowPublicMessageThread(this IViewActivitiesController controller, CancellationToken ct, string threadOwnerUsername, string parentMessageId) => controller.Start(ct, new ViewActivityRequest("PublicMessageThread", new Dictionary<string, object> { { "ThreadOwnerUsername", threadOwnerUsername }, { "ParentMessageId", parentMessageId } }));

        // Search YouTube
        public static Task<IViewActivityInstance> ShowSearchYoutubePicker(this IViewActivitiesController controller, CancellationToken ct) => controller.Start(ct, new ViewActivityRequest("SearchYoutubePicker"));
    }
}
