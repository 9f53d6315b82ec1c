/*
 * Starts screens, or "view activities", on behalf of a view model by turning each typed call into
 * a named ViewActivityRequest for a controller. The constructor stores the view model. The private
 * Controller property resolves an IViewActivitiesController through that model's service locator
 * each time it is read. Each Show method packs its arguments into a string-keyed dictionary and
 * hands the request to Controller.Start. ShowPrivateConversation differs: it first awaits two
 * settings writes and only then asks the controller for the news screen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Services;
using velneNex.Umbrella.Web;
using Windows.UI.Xaml;
using Solridex;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Business.Extensions;
using Solridex.Presentation;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content;
using Solridex.Presentation.Content.Search;
using ApplicationFramework.Presentation;


namespace Solridex.Presentation.Activities
{
  ///<summary>
  /// Extension point for the ViewActivities service.
  ///</summary>
  public class ViewActivitiesExtensionsPoint : IExtensionPoint<ViewModelBase>
  {
    ///<summary>
    /// Extension point for the ViewActivities service.
    ///</summary>
    public ViewActivitiesExtensionsPoint(ViewModelBase extendedValue)
    {
      // No null check is made here, so a null view model fails only later, when a Show method
      // reads Controller and dereferences it.
      ExtendedValue = extendedValue;
    }
    
    ///<summary>
    /// ExtendedValue accessor for the non-generic IExtensionPoint interface.
    ///</summary>
    object IExtensionPoint.ExtendedValue
    {
      // Returns the same object as the typed ExtendedValue property, so callers holding only the
      // non-generic interface see the stored view model.
      get { return ExtendedValue; }
    }

    ///<summary>
    /// ExtendedValue accessor
    ///</summary>
    public ViewModelBase ExtendedValue { get; private set; }
    
    ///<summary>
    /// ExtendedType accessor.
    ///</summary>
    public Type ExtendedType
    {
      // Always reports the declared type ViewModelBase, never the runtime type of ExtendedValue,
      // so a derived view model still shows up here as ViewModelBase.
      get { return typeof(ViewModelBase); }
    }

    ///<summary>
    /// Returns an IViewActivitiesController from the service locator.
    ///</summary>
    private IViewActivitiesController Controller
    {
      // Resolved again on every read and never cached. The hard cast throws InvalidCastException
      // if the stored view model is not an Injectable, and a null view model gives a
      // NullReferenceException. Because most Show methods are not async, either failure reaches
      // the caller directly instead of inside a returned task.
      get { return ((Injectable)ExtendedValue).ServiceLocator.GetInstance<IViewActivitiesController>(); }
    }

    ///<summary>
    /// ShowDiagnostics
    ///</summary>
    public Task<IViewActivityInstance> ShowDiagnostics(CancellationToken ct)
    {
      // The task from Start is returned without awaiting it, so anything Start throws before
      // producing a task propagates straight to the caller. The request carries only the activity
      // name and no parameter dictionary.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Diagnostics"));
    }

    ///<summary>
    /// ShowDiagLogging
    ///</summary>
    public Task<IViewActivityInstance> ShowDiagLogging(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("DiagLogging"));
    }

    ///<summary>
    /// ShowDiagPerformance
    ///</summary>
    public Task<IViewActivityInstance> ShowDiagPerformance(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("DiagPerformance"));
    }

    ///<summary>
    /// ShowStyleGuideDiagnostics
    ///</summary>
    public Task<IViewActivityInstance> ShowStyleGuideDiagnostics(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("StyleGuideDiagnostics"));
    }

    ///<summary>
    /// ShowAuthentication
    ///</summary>
    public Task<IViewActivityInstance> ShowAuthentication(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Authentication"));
    }

    ///<summary>
    /// ShowDiscover
    ///</summary>
    public Task<IViewActivityInstance> ShowDiscover(CancellationToken ct)
    {
      // Delegates with a null category, so the Discover request still carries an "Entity" key, but
      // its value is null.
      return ShowDiscover(ct, null);
    }

    ///<summary>
    /// ShowDiscover
    ///</summary>
    public Task<IViewActivityInstance> ShowDiscover(CancellationToken ct, Category category)
    {
      // A Dictionary<string, object> accepts null values, so a null category is stored as is. The
      // keys in these initializers must be distinct, because a repeated key throws
      // ArgumentException when the request is built.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Discover", new Dictionary<string, object>{{"Entity", category}}));
    }

    ///<summary>
    /// ShowDiscoverCategory
    ///</summary>
    public Task<IViewActivityInstance> ShowDiscoverCategory(CancellationToken ct, Category category)
    {
      // Uses the same "Entity" key as Discover but a different activity name. The name string
      // alone decides which activity runs.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("DiscoverCategory", new Dictionary<string, object>{{"Entity", category}}));
    }

    ///<summary>
    /// ShowDiscoverContextPicker
    ///</summary>
    public Task<IViewActivityInstance> ShowDiscoverContextPicker(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("DiscoverContextPicker"));
    }

    ///<summary>
    /// ShowLanguagesPicker
    ///</summary>
    public Task<IViewActivityInstance> ShowLanguagesPicker(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("LanguagesPicker"));
    }

    ///<summary>
    /// ShowDiscoverSectionDetails
    ///</summary>
    public Task<IViewActivityInstance> ShowDiscoverSectionDetails(CancellationToken ct, DiscoverSectionData section)
    {
      // The key here is the type name "DiscoverSectionData" rather than "Entity". Keys are plain
      // strings, so a rename on either side is not caught by the compiler.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("DiscoverSectionDetails", new Dictionary<string, object>{{"DiscoverSectionData", section}}));
    }

    ///<summary>
    /// ShowLibrary
    ///</summary>
    public Task<IViewActivityInstance> ShowLibrary(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Library"));
    }

    ///<summary>
    /// ShowSortLibraryPicker
    ///</summary>
    public Task<IViewActivityInstance> ShowSortLibraryPicker(CancellationToken ct, SortCategory[] categories)
    {
      // The array reference is placed in the dictionary without any copy taken here. Later changes
      // by the caller to its elements are therefore visible through the request.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("SortLibraryPicker", new Dictionary<string, object>{{"SortCategories", categories}}));
    }

    ///<summary>
    /// ShowCategoryPicker
    ///</summary>
    public Task<IViewActivityInstance> ShowCategoryPicker(CancellationToken ct, SimpleCategory selectedCategory, string role)
    {
      // Two entries go into one request. A null role or category is stored as a null value, and
      // the key is not left out.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("CategoryPicker", new Dictionary<string, object>{{"SelectedCategory", selectedCategory}, {"Role", role}}));
    }

    ///<summary>
    /// ShowStoryLicensePicker
    ///</summary>
    public Task<IViewActivityInstance> ShowStoryLicensePicker(CancellationToken ct, StoryLicenseKind storyLicense)
    {
      // StoryLicenseKind is passed as a value and stored boxed as object under "StoryLicense".
      return Controller.Start(
        ct, 
        new ViewActivityRequest("StoryLicensePicker", new Dictionary<string, object>{{"StoryLicense", storyLicense}}));
    }

    ///<summary>
    /// ShowStoryTagsPicker
    ///</summary>
    public Task<IViewActivityInstance> ShowStoryTagsPicker(CancellationToken ct, string[] tags = null)
    {
      // With the default, the "Tags" key is still present and holds null, so a consumer can't tell
      // an omitted argument from an explicit null.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("StoryTagsPicker", new Dictionary<string, object>{{"Tags", tags}}));
    }

    ///<summary>
    /// ShowGetStarted
    ///</summary>
    public Task<IViewActivityInstance> ShowGetStarted(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("GetStarted"));
    }

    ///<summary>
    /// ShowChangeUsername
    ///</summary>
    public Task<IViewActivityInstance> ShowChangeUsername(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("ChangeUsername"));
    }

    ///<summary>
    /// ShowChangeEmail
    ///</summary>
    public Task<IViewActivityInstance> ShowChangeEmail(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("ChangeEmail"));
    }

    ///<summary>
    /// ShowChangePassword
    ///</summary>
    public Task<IViewActivityInstance> ShowChangePassword(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("ChangePassword"));
    }

    ///<summary>
    /// ShowReadingPreferences
    ///</summary>
    public Task<IViewActivityInstance> ShowReadingPreferences(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("ReadingPreferences"));
    }

    ///<summary>
    /// ShowStoryReading
    ///</summary>
    public Task<IViewActivityInstance> ShowStoryReading(CancellationToken ct, StoryData story, ReadingPosition readingPosition = null, Boolean isPreview = false)
    {
      // Both optional arguments always produce entries. For example, ShowStoryReading(ct, story)
      // sends Entity=story, IsPreview=false (boxed) and ReadingPosition=null.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("StoryReading", new Dictionary<string, object>{{"Entity", story}, {"IsPreview", isPreview}, {"ReadingPosition", readingPosition}}));
    }

    ///<summary>
    /// ShowStoryPartPicker
    ///</summary>
    public Task<IViewActivityInstance> ShowStoryPartPicker(CancellationToken ct, StoryData story, PartData selectedPart)
    {
      // The story goes under "Story" here, while StoryReading uses "Entity" and Story uses
      // "StoryData". Each activity's key has to be matched separately.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("StoryPartPicker", new Dictionary<string, object>{{"Story", story}, {"SelectedPart", selectedPart}}));
    }

    ///<summary>
    /// ShowStory
    ///</summary>
    public Task<IViewActivityInstance> ShowStory(CancellationToken ct, StoryData story)
    {
      // Sends the story under "StoryData", unlike StoryParts just below, which sends the same
      // argument type under "Entity".
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Story", new Dictionary<string, object>{{"StoryData", story}}));
    }

    ///<summary>
    /// ShowTags
    ///</summary>
    public Task<IViewActivityInstance> ShowTags(CancellationToken ct, ParentedItem<TagItem, CategoryTagListViewModel>[] tags)
    {
      // The whole array of parented tag items travels as one value under "Entity".
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Tags", new Dictionary<string, object>{{"Entity", tags}}));
    }

    ///<summary>
    /// ShowStoryParts
    ///</summary>
    public Task<IViewActivityInstance> ShowStoryParts(CancellationToken ct, StoryData story)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("StoryParts", new Dictionary<string, object>{{"Entity", story}}));
    }

    ///<summary>
    /// ShowEditStories
    ///</summary>
    public Task<IViewActivityInstance> ShowEditStories(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("EditStories"));
    }

    ///<summary>
    /// ShowEditStory
    ///</summary>
    public Task<IViewActivityInstance> ShowEditStory(CancellationToken ct, StoryData story = null)
    {
      // When story is omitted, "StoryData" holds null, and that is the only difference from a call
      // that supplies a story.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("EditStory", new Dictionary<string, object>{{"StoryData", story}}));
    }

    ///<summary>
    /// ShowEditStoryMissingInformation
    ///</summary>
    public Task<IViewActivityInstance> ShowEditStoryMissingInformation(CancellationToken ct, StoryData story)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("EditStoryMissingInformation", new Dictionary<string, object>{{"StoryData", story}}));
    }

    ///<summary>
    /// ShowEditStoryMoreInfoPicker
    ///</summary>
    public Task<IViewActivityInstance> ShowEditStoryMoreInfoPicker(CancellationToken ct, StoryMoreInfoData moreInfo)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("EditStoryMoreInfoPicker", new Dictionary<string, object>{{"MoreInfo", moreInfo}}));
    }

    ///<summary>
    /// ShowEditInformationPicker
    ///</summary>
    public Task<IViewActivityInstance> ShowEditInformationPicker(CancellationToken ct, string title, string information = "", Boolean acceptsReturn = false)
    {
      // The parameter acceptsReturn is stored under the key "AcceptReturn", without the trailing
      // s. A receiver that reads "AcceptsReturn" would not find it.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("EditInformationPicker", new Dictionary<string, object>{{"Title", title}, {"Information", information}, {"AcceptReturn", acceptsReturn}}));
    }

    ///<summary>
    /// ShowEditStoryPart
    ///</summary>
    public Task<IViewActivityInstance> ShowEditStoryPart(CancellationToken ct, PartData part, StoryData story)
    {
      // The part and its owning story are sent together, so the receiving activity gets both from
      // one request.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("EditStoryPart", new Dictionary<string, object>{{"PartData", part}, {"StoryData", story}}));
    }

    ///<summary>
    /// ShowReorderStoryParts
    ///</summary>
    public Task<IViewActivityInstance> ShowReorderStoryParts(CancellationToken ct, StoryData story)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("ReorderStoryParts", new Dictionary<string, object>{{"StoryData", story}}));
    }

    ///<summary>
    /// ShowReport
    ///</summary>
    public Task<IViewActivityInstance> ShowReport(CancellationToken ct, ReportFlow flow)
    {
      // The ReportFlow object itself is the "Entity" value, and nothing about the flow is examined
      // here.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Report", new Dictionary<string, object>{{"Entity", flow}}));
    }

    ///<summary>
    /// ShowBrowser
    ///</summary>
    public Task<IViewActivityInstance> ShowBrowser(CancellationToken ct, Uri uri)
    {
      // The Uri is forwarded unchanged. No scheme or null check happens at this point.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Browser", new Dictionary<string, object>{{"Uri", uri}}));
    }

    ///<summary>
    /// ShowSearch
    ///</summary>
    public Task<IViewActivityInstance> ShowSearch(CancellationToken ct, string searchTerm)
    {
      // The search term is passed as entered. Null or blank terms are not filtered here.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Search", new Dictionary<string, object>{{"Entity", searchTerm}}));
    }

    ///<summary>
    /// ShowQuickSearch
    ///</summary>
    public Task<IViewActivityInstance> ShowQuickSearch(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("QuickSearch"));
    }

    ///<summary>
    /// ShowPartComments
    ///</summary>
    public Task<IViewActivityInstance> ShowPartComments(CancellationToken ct, PartData part)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("PartComments", new Dictionary<string, object>{{"Entity", part}}));
    }

    ///<summary>
    /// ShowInlineComments
    ///</summary>
    public Task<IViewActivityInstance> ShowInlineComments(CancellationToken ct, String partId, ParagraphInfo paragraph)
    {
      // The argument order differs from the key order: the paragraph becomes "Entity" and partId
      // goes under "PartId".
      return Controller.Start(
        ct, 
        new ViewActivityRequest("InlineComments", new Dictionary<string, object>{{"Entity", paragraph}, {"PartId", partId}}));
    }

    ///<summary>
    /// ShowCommentReply
    ///</summary>
    public Task<IViewActivityInstance> ShowCommentReply(CancellationToken ct, CommentData parentComment, bool isDirectReply, int replyCount, CommentData[] extraReplies = null)
    {
      // replyCount is boxed as an int under "InitialReplyCount". extraReplies defaults to null,
      // and that null is stored as the value.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("CommentReply", new Dictionary<string, object>{{"Entity", parentComment}, {"IsDirectCommentReply", isDirectReply}, {"InitialReplyCount", replyCount}, {"ExtraReplies", extraReplies}}));
    }

    ///<summary>
    /// ShowAddToReadingLists
    ///</summary>
    public Task<IViewActivityInstance> ShowAddToReadingLists(CancellationToken ct, string[] storyIds, bool isFromLibrary)
    {
      // isFromLibrary is boxed under "IsFromLibrary", and the storyIds array goes under "Entity".
      return Controller.Start(
        ct, 
        new ViewActivityRequest("AddToReadingLists", new Dictionary<string, object>{{"Entity", storyIds}, {"IsFromLibrary", isFromLibrary}}));
    }

    ///<summary>
    /// ShowFollow
    ///</summary>
    public Task<IViewActivityInstance> ShowFollow(CancellationToken ct, String username, Boolean isFollowerTab)
    {
      // Two entries are sent. The bool is boxed as object, like every other value in these
      // dictionaries.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Follow", new Dictionary<string, object>{{"Username", username}, {"IsFollowerTab", isFollowerTab}}));
    }

    ///<summary>
    /// ShowSettings
    ///</summary>
    public Task<IViewActivityInstance> ShowSettings(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Settings"));
    }

    ///<summary>
    /// ShowEditProfile
    ///</summary>
    public Task<IViewActivityInstance> ShowEditProfile(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("EditProfile"));
    }

    ///<summary>
    /// ShowAccountSettings
    ///</summary>
    public Task<IViewActivityInstance> ShowAccountSettings(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("AccountSettings"));
    }

    ///<summary>
    /// ShowAbout
    ///</summary>
    public Task<IViewActivityInstance> ShowAbout(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("About"));
    }

    ///<summary>
    /// ShowProfile
    ///</summary>
    public Task<IViewActivityInstance> ShowProfile(CancellationToken ct, string username)
    {
      // The username string is the "Entity" value, so it plays the same role as the entity objects
      // in other requests.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Profile", new Dictionary<string, object>{{"Entity", username}}));
    }

    ///<summary>
    /// ShowProfileStatusUpdatePost
    ///</summary>
    public Task<IViewActivityInstance> ShowProfileStatusUpdatePost(CancellationToken ct)
    {
      // Shares the activity name "ProfileMessagePost" with ShowProfilePublicMessagePost. Only the
      // flag value true separates the two, and this request has no "TargetUsername" key at all.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("ProfileMessagePost", new Dictionary<string, object>{{"IsTargettingCurrentUserProfile", true}}));
    }

    ///<summary>
    /// ShowProfilePublicMessagePost
    ///</summary>
    public Task<IViewActivityInstance> ShowProfilePublicMessagePost(CancellationToken ct, string targetUsername)
    {
      // Same activity as the status-update post, but the flag is false and the target username is
      // added as a second entry.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("ProfileMessagePost", new Dictionary<string, object>{{"IsTargettingCurrentUserProfile", false}, {"TargetUsername", targetUsername}}));
    }

    ///<summary>
    /// ShowReadingListDetails
    ///</summary>
    public Task<IViewActivityInstance> ShowReadingListDetails(CancellationToken ct, ReadingListData readingList)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("ReadingListDetails", new Dictionary<string, object>{{"Entity", readingList}}));
    }

    ///<summary>
    /// ShowAddStories
    ///</summary>
    public Task<IViewActivityInstance> ShowAddStories(CancellationToken ct, ReadingListData readingList)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("AddStories", new Dictionary<string, object>{{"Entity", readingList}}));
    }

    ///<summary>
    /// ShowNews
    ///</summary>
    public Task<IViewActivityInstance> ShowNews(CancellationToken ct, bool isTargetingSpecificConversation = false)
    {
      // With the default, the flag false is still sent explicitly rather than left out.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("News", new Dictionary<string, object>{{"IsTargetingSpecificConversation", isTargetingSpecificConversation}}));
    }

    ///<summary>
    /// ShowPrivateConversation
    ///</summary>
    public async Task<IViewActivityInstance> ShowPrivateConversation(CancellationToken ct, string targetConversationRecipientUsername)
    {
      // Unlike the other Show methods, this one is async, so failures from these calls or from
      // Controller end up in the returned task. The static call
      // ViewModelBaseExtensions.Services(ExtendedValue) is the extension method invoked directly.
      // The selected conversation username is awaited first.
      await ViewModelBaseExtensions.Services(ExtendedValue).Settings.SetSelectedConversationUsername(ct, targetConversationRecipientUsername);
      // Runs only after the username write has completed, and records Inbox as the last selected
      // news tab. Both writes finish before the news screen is requested on the next line.
      await ViewModelBaseExtensions.Services(ExtendedValue).MemorySettings.SetLastSelectedNewsTab(ct, NewsMode.Inbox);
      
      // Calls ShowNews on the controller rather than this class's own ShowNews, passing true in
      // the same place where this class's ShowNews takes isTargetingSpecificConversation. The two
      // settings written above are already stored when this call runs.
      return await Controller.ShowNews(ct, true);
    }

    ///<summary>
    /// ShowNotificationDetails
    ///</summary>
    public Task<IViewActivityInstance> ShowNotificationDetails(CancellationToken ct, Notification parentNotification)
    {
      // The parent notification object is the "Entity" value.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("NotificationDetails", new Dictionary<string, object>{{"Entity", parentNotification}}));
    }

    ///<summary>
    /// ShowMedia
    ///</summary>
    public Task<IViewActivityInstance> ShowMedia(CancellationToken ct, MediaItem[] mediaItems)
    {
      // Media sends its array under "Entity", while MediaViewer below uses "Items".
      return Controller.Start(
        ct, 
        new ViewActivityRequest("Media", new Dictionary<string, object>{{"Entity", mediaItems}}));
    }

    ///<summary>
    /// ShowMediaViewer
    ///</summary>
    public Task<IViewActivityInstance> ShowMediaViewer(CancellationToken ct, MediaItem[] mediaItems, MediaItem selectedItem)
    {
      // selectedItem is sent separately from the array. Nothing here checks that it is one of
      // mediaItems.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("MediaViewer", new Dictionary<string, object>{{"Items", mediaItems}, {"SelectedItem", selectedItem}}));
    }

    ///<summary>
    /// ShowMessageRecipientPicker
    ///</summary>
    public Task<IViewActivityInstance> ShowMessageRecipientPicker(CancellationToken ct)
    {
      return Controller.Start(
        ct, 
        new ViewActivityRequest("MessageRecipientPicker"));
    }

    ///<summary>
    /// ShowPublicMessageThread
    ///</summary>
    public Task<IViewActivityInstance> ShowPublicMessageThread(CancellationToken ct, string threadOwnerUsername, string parentMessageId)
    {
      // Both identifiers are plain strings sent under their own keys. Null values are stored and
      // not rejected.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("PublicMessageThread", new Dictionary<string, object>{{"ThreadOwnerUsername", threadOwnerUsername}, {"ParentMessageId", parentMessageId}}));
    }

    ///<summary>
    /// ShowSearchYoutubePicker
    ///</summary>
    public Task<IViewActivityInstance> ShowSearchYoutubePicker(CancellationToken ct)
    {
      // Like the other parameterless requests, this one carries only the activity name.
      return Controller.Start(
        ct, 
        new ViewActivityRequest("SearchYoutubePicker"));
    }
  }
}
