/*
 * Declares the app's navigable pages as view activities and fills a registry with them at startup.
 * Each property asks the shared activity provider for an activity bound to one view model type,
 * usually through a builder lambda that declares named parameters, sign-in requirements and
 * placement flags, and passes a name that matches the property's own name. The static
 * BuildRegistry is the only entry point. It resolves the provider from the container, builds a
 * private instance, and has RegisterActivities read each property once and pass it to a new
 * registry. Report is the exception: it is not built by a Content call here but comes from a group
 * that the provider holds.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Activities.Building;
using Solridex.Presentation.Pages;
using Solridex.Presentation.Pages.Discover;
using Solridex.Presentation.Pages.Library;
using Solridex.Presentation.Pages.Authentication;
using Solridex.Presentation.Pages.Languages;
using Solridex.Presentation.Pages.Profile;
using Solridex.Presentation.Pages.Settings;
using Solridex.Presentation.Pages.Pickers;
using Solridex.Presentation.Pages.ReadingList;
using Solridex.Presentation.Pages.Search;
using Solridex.Business.Entities;
using Solridex.Presentation.Content.Browser;
using Solridex.Presentation.Content.Story;
using Solridex.Presentation.Pages.StoryEdit;
using Solridex.Presentation.Pages.News;
using Solridex.Presentation.Pages.Comments;
using Solridex.Presentation.Content.Search;
using Solridex.Presentation.Pages.Story;
using Solridex.Presentation.Pages.Messages;
using Solridex.Presentation.Pages.Diagnostics;
using velneNex.Umbrella.Presentation.Activities.Common;
using Solridex.Presentation.Pages.GetStarted;
using Solridex.Presentation.Pages.Media;
using Windows.Storage;
using Windows.ApplicationModel;

namespace Solridex.Presentation.Activities
{
	[SuppressMessage("velnenex.Usage", "NV2004", Justification = "Centralized activity definitions")]
	public class ViewActivities
	{
		/// <summary>
		/// Authentication is built with IsTop but without RequiresSignedInUser, unlike most
		/// activities in this class. GetStarted and the four diagnostics pages built with Content's
		/// name-only overload also omit that requirement.
		/// </summary>
		public IViewActivity Authentication
		{
			get
			{
				return Provider.Content<AuthenticationPageViewModel>(
					ab => ab.IsTop(),
					"Authentication");
			}
		}

		/// <summary>
		/// Uses the name-only overload of Content, so this activity declares no parameters and no
		/// requirements.
		/// </summary>
		public IViewActivity GetStarted
		{
			get
			{
				return Provider.Content<GetStartedPageViewModel>("GetStarted");
			}
		}

		/// <summary>
		/// Discover is the only activity here marked IsHome. Its Category under "Entity" is
		/// optional, so a show call may pass a category or leave it out.
		/// </summary>
		public IViewActivity Discover
		{
			get
			{
				return Provider.Content<DiscoverPageViewModel>(
					ab => ab
					.IsHome()
					.IsTop()
					.WithOptionalParameter<Category>("Entity")
					.RequiresSignedInUser(),
					"Discover");
			}
		}

		/// <summary>
		/// Shares DiscoverPageViewModel with Discover. Here the Category under "Entity" is
		/// required, and IsHome and IsTop are absent, so the two activities differ only in builder
		/// settings and name.
		/// </summary>
		public IViewActivity DiscoverCategory
		{
			get
			{
				return Provider.Content<DiscoverPageViewModel>(
					ab => ab
					.WithRequiredParameter<Category>("Entity")
					.RequiresSignedInUser(),
					"DiscoverCategory");
			}
		}
        /// <summary>
        /// Library and the settings-style pages that follow declare no parameters; their builders
        /// only add the signed-in requirement.
        /// </summary>
        public IViewActivity Library
        { 
            get
            { 
                return Provider.Content<LibraryPageViewModel>(
                    ab => ab
                    .RequiresSignedInUser(),
                    "Library"); 
            }
        }

        public IViewActivity SortLibraryPicker
        { 
            get
            { 
                return Provider.Content<SortLibraryPickerPageViewModel>(
                    ab => ab
                    .RequiresSignedInUser(),
                    "SortLibraryPicker"); 
            } 
        }

		public IViewActivity Settings
		{
			get
			{
				return Provider.Content<SettingsPageViewModel>(
					ab => ab
					.RequiresSignedInUser(),
					"Settings");
			}
		}

		public IViewActivity EditProfile
		{
			get
			{
				return Provider.Content<EditProfilePageViewModel>(
					ab => ab
					.RequiresSignedInUser(),
					"EditProfile");
			}
		}

		public IViewActivity AccountSettings
		{
			get
			{
				return Provider.Content<AccountSettingsPageViewModel>(
					ab => ab
					.RequiresSignedInUser(),
					"AccountSettings");
			}
		}

		public IViewActivity About
		{
			get
			{
				return Provider.Content<AboutPageViewModel>(
					ab => ab
					.RequiresSignedInUser(),
					"About");
			}
		}

		/// <summary>
		/// RequestGroupMultiplicity(Multiple) lets several Profile pages exist together, for example one per
		/// username passed in "Entity". Story and Follow set the same option.
		/// </summary>
		public IViewActivity Profile
		{
			get
			{
				return Provider.Content<ProfilePageViewModel>(
					ab => ab
					.WithRequiredParameter<string>("Entity")
					.RequestGroupMultiplicity(GroupMultiplicity.Multiple)
					.RequiresSignedInUser(),
					"Profile");
			}
		}

		/// <summary>
		/// One required and one optional parameter: every show call must supply the bool under the
		/// exact key "IsTargettingCurrentUserProfile", and may leave out "TargetUsername".
		/// </summary>
		public IViewActivity ProfileMessagePost
		{
			get
			{
				return Provider.Content<ProfileMessagePostPageViewModel>(
					ab => ab
					.WithRequiredParameter<bool>("IsTargettingCurrentUserProfile")
					.WithOptionalParameter<string>("TargetUsername")
					.RequiresSignedInUser(),
					"ProfileMessagePost");
			}
		}

		public IViewActivity DiscoverSectionDetails
		{
			get
			{
				// Each parameter is registered under the key its Show method sends: "DiscoverSectionData"
				// here, "Uri" for Browser and "StoryData" for Story and EditStory.
				return Provider.Content<DiscoverSectionDetailsPageViewModel>(
					ab => ab
					.RequiresSignedInUser()
					.WithRequiredParameter<Solridex.Business.Contracts.DiscoverSectionData>("DiscoverSectionData"),
					"DiscoverSectionDetails");
			}
		}

        public IViewActivity DiscoverContextPicker
        {
            get
            {
                return Provider.Content<DiscoverContextPickerPageViewModel>(
                    ab => ab
                    .RequiresSignedInUser(),
                    "DiscoverContextPicker");
            }
        }

		public IViewActivity LanguagesPicker
		{
			get
			{
				return Provider.Content<LanguagesPickerPageViewModel>(
					ab => ab
					.RequiresSignedInUser(),
					"LanguagesPicker");
			}
		}

        /// <summary>
        /// The picker's license value arrives as a StoryLicenseKind under "StoryLicense". Because
        /// the parameter is required, it has to be supplied on every show.
        /// </summary>
        public IViewActivity StoryLicensePicker
        {
            get
            {
                return Provider.Content<StoryLicensePickerPageViewModel>(
                    ab => ab
					.RequiresSignedInUser()
                    .WithRequiredParameter<StoryLicenseKind>("StoryLicense"),
                    "StoryLicensePicker");
            }
        }

		public IViewActivity Browser
		{
			get
			{
				return Provider.Content<BrowserViewModel>(
					vb => vb
					.WithRequiredParameter<Uri>("Uri")
					.RequiresSignedInUser(),
					"Browser");
			}
		}

		/// <summary>
		/// StoryReading takes its StoryData under "Entity", while Story, EditStory and the part
		/// editors take the same type under "StoryData", so a caller must use the key of the
		/// activity it shows. ReadingPosition and IsPreview are optional extras.
		/// </summary>
		public IViewActivity StoryReading
		{
			get
			{
				return Provider.Content<StoryReadingViewModel>(
					vb => vb
					.WithRequiredParameter<Solridex.Business.Contracts.StoryData>("Entity")
					.WithOptionalParameter<ReadingPosition>("ReadingPosition")
					.WithOptionalParameter<bool>("IsPreview")
					.RequiresSignedInUser(),
					"StoryReading");
			}
		}

		/// <summary>
		/// Both the StoryData under "Entity" and a PartData under "SelectedPart" are required, so
		/// every show call must supply a story together with one of its parts.
		/// </summary>
		public IViewActivity StoryPartPicker
		{
			get
			{
				return Provider.Content<StoryPartPickerPageViewModel>(vb =>
						vb
						.WithRequiredParameter<Solridex.Business.Contracts.StoryData>("Entity")
						.WithRequiredParameter<Solridex.Business.Contracts.PartData>("SelectedPart")
						.RequiresSignedInUser(),
						"StoryPartPicker");
			}
		}

		public IViewActivity Story
		{
			get
			{
				return Provider.Content<StoryPageViewModel>(
					vb => vb
					.WithRequiredParameter<Solridex.Business.Contracts.StoryData>("StoryData")
					.RequestGroupMultiplicity(GroupMultiplicity.Multiple)
					.RequiresSignedInUser(),
					"Story");
			}
		}

		/// <summary>
		/// EditStories is the only activity in this class that adds RequiresCreatedStories on top
		/// of RequiresSignedInUser.
		/// </summary>
		public IViewActivity EditStories
		{
			get
			{
				return Provider.Content<EditStoriesPageViewModel>(
					vb =>
					vb
					.RequiresCreatedStories()
					.RequiresSignedInUser(),
					"EditStories");
			}
		}

		/// <summary>
		/// Unlike the other story edit pages, StoryData is optional here, so this activity can be
		/// shown with or without a story.
		/// </summary>
		public IViewActivity EditStory
		{
			get
			{
				return Provider.Content<EditStoryPageViewModel>(
					vb => vb
					.WithOptionalParameter<Solridex.Business.Contracts.StoryData>("StoryData")
					.RequiresSignedInUser(),
					"EditStory");
			}
		}

		public IViewActivity EditStoryMoreInfoPicker
		{
			get
			{
				return Provider.Content<EditStoryMoreInfoPickerPageViewModel>(
					vb => vb
					.WithRequiredParameter<StoryMoreInfoData>("MoreInfo")
					.RequiresSignedInUser(),
					"EditStoryMoreInfoPicker");
			}
		}

		/// <summary>
		/// Only Title is required. Information, AcceptsReturn and CharacterLimit are optional, so a
		/// caller sets only the ones it needs.
		/// </summary>
		public IViewActivity EditInformationPicker
		{
			get
			{
				return Provider.Content<EditInformationPickerPageViewModel>(
					vb => vb
					.WithRequiredParameter<string>("Title")
					.WithOptionalParameter<string>("Information")
					.WithOptionalParameter<bool>("AcceptsReturn")
					.WithOptionalParameter<int>("CharacterLimit")
					.RequiresSignedInUser(),
					"EditInformationPicker");
			}
		}

		public IViewActivity EditStoryPart
		{
			get
			{
				return Provider.Content<EditStoryPartPageViewModel>(
					vb => vb
					.WithRequiredParameter<Solridex.Business.Contracts.PartData>("PartData")
					.WithRequiredParameter<Solridex.Business.Contracts.StoryData>("StoryData")
					.RequiresSignedInUser(),
					"EditStoryPart");
			}
		}

		public IViewActivity EditStoryMissingInformation
		{
			get
			{
				return Provider.Content<EditStoryMissingInformationPageViewModel>(
					vb => vb
					.WithRequiredParameter<Solridex.Business.Contracts.StoryData>("StoryData")
					.RequiresSignedInUser(),
					"EditStoryMissingInformation");
			}
		}

		public IViewActivity SearchYoutubePicker
		{
			get
			{
				return Provider.Content<SearchYoutubePickerPageViewModel>(
					vb => vb
					.RequiresSignedInUser(),
					"SearchYoutubePicker");
			}
		}

		public IViewActivity ReorderStoryParts
		{
			get
			{
				return Provider.Content<ReorderStoryPartsPageViewModel>(
					vb => vb
					.WithRequiredParameter<Solridex.Business.Contracts.StoryData>("StoryData")
					.RequiresSignedInUser(),
					"ReorderStoryParts");
			}
		}

		/// <summary>
		/// Every parameter here is optional, so the picker can open with no SimpleCategory under
		/// "SelectedCategory" and no "Role" string.
		/// </summary>
		public IViewActivity CategoryPicker
		{
			get
			{
				return Provider.Content<CategoryPickerPageViewModel>(
					vb => vb
					.WithOptionalParameter<SimpleCategory>("SelectedCategory")
					.WithOptionalParameter<string>("Role")
					.RequiresSignedInUser(),
					"CategoryPicker");
			}
		}

		/// <summary>
		/// MaxTagCount is declared as int?, so a caller may pass null for it explicitly, not only
		/// leave it out.
		/// </summary>
		public IViewActivity StoryTagsPicker
		{
			get
			{
				return Provider.Content<StoryTagsPickerPageViewModel>(
					vb => vb
					.WithOptionalParameter<string[]>("Tags")
					.WithOptionalParameter<int?>("MaxTagCount")
					.RequiresSignedInUser(),
					"StoryTagsPicker");
			}
		}

		public IViewActivity StoryPicker
		{
			get
			{
				return Provider.Content<StoryPickerPageViewModel>(
					vb => vb
					.RequiresSignedInUser(),
					"StoryPicker");
			}
		}

		public IViewActivity ReadingListPicker
		{
			get
			{
				return Provider.Content<ReadingListPickerPageViewModel>(
					vb => vb
					.RequiresSignedInUser(),
					"ReadingListPicker");
			}
		}

		/// <summary>
		/// The required "Entity" value is an array of ParentedItem values, each pairing a TagItem
		/// with a CategoryTagListViewModel, rather than a single entity.
		/// </summary>
		public IViewActivity Tags 
		{
			get 
            {
				return Provider.Content<TagsPageViewModel>(
					vb => vb
					.WithRequiredParameter<ApplicationFramework.Presentation.ParentedItem<Solridex.Business.Entities.TagItem, Solridex.Presentation.Content.Search.CategoryTagListViewModel>[]>("Entity")
					.RequiresSignedInUser(),
					"Tags");
			}
		}

		public IViewActivity StoryParts
		{
			get
			{
				return Provider.Content<StoryPartsPageViewModel>(
					vb => vb
					.WithRequiredParameter<Solridex.Business.Contracts.StoryData>("Entity")
					.RequiresSignedInUser(),
					"StoryParts");
			}
		}
		public IViewActivity StoryReadingPreferences
		{
			get
			{
				return Provider.Content<StoryReadingPreferencesPageViewModel>(
					vb => vb
					.RequiresSignedInUser(),
					"StoryReadingPreferences");
			}
		}

		/// <summary>
		/// Report-related view activities.
		/// </summary>
		public ReportGroup ReportGroup
		{
			get
			{
				// Asks the provider for the group stored under "ReportGroup" and supplies a
				// factory that wraps this provider in a new ReportGroup. The explicit cast throws
				// InvalidCastException if that key yields an object of another type.
				return (ReportGroup)Provider.GetOrCreateViewGroup(
					  "ReportGroup",
					  () => new ReportGroup(Provider));
			}
		}			

		public IViewActivity Report
		{
			get
			{
				// No Content call of its own: reading Report goes through the ReportGroup
				// property, so it also runs the group lookup.
				return ReportGroup.Report;
			}
		}
		public IViewActivity Search
		{
			get
			{
				return Provider.Content<SearchPageViewModel>(
					vb => vb
					.RequiresSignedInUser(),
					"Search");
			}
		}
		
		public IViewActivity QuickSearch
		{
			get
			{
				return Provider.Content<QuickSearchViewModel>(
					vb => vb
					.RequiresSignedInUser(),
					"QuickSearch");
			}
		}

		public IViewActivity ChangeUsername
		{
			get
			{
				return Provider.Content<ChangeUsernamePageViewModel>(
					vb => vb
					.RequiresSignedInUser(),
					"ChangeUsername");
			}
		}
		public IViewActivity ChangeEmail
		{
			get
			{
				return Provider.Content<ChangeEmailPageViewModel>(
					vb => vb
					.RequiresSignedInUser(),
					"ChangeEmail");
			}
		}
		public IViewActivity ChangePassword
		{
			get
			{
				return Provider.Content<ChangePasswordPageViewModel>(
					vb => vb
					.RequiresSignedInUser(),
					"ChangePassword");
			}
		}
        public IViewActivity ReadingPreferences
        {
            get
            {
                return Provider.Content<ReadingPreferencesPageViewModel>(
                    vb => vb
                    .RequiresSignedInUser(),
                    "ReadingPreferences");
            }
        }		
        public IViewActivity PartComments
        {
            get
            {
                return Provider.Content<PartCommentsPageViewModel>(
                    vb => vb
                    .WithRequiredParameter<Solridex.Business.Contracts.PartData>("Entity")
                    .RequiresSignedInUser(),
                    "PartComments");
            }
        }
        /// <summary>
        /// Needs both the ParagraphInfo under "Entity" and the part's id as a separate string under
        /// "PartId".
        /// </summary>
        public IViewActivity InlineComments
        {
            get
            {
                return Provider.Content<InlineCommentsPageViewModel>(
                    vb => vb
                    .WithRequiredParameter<ParagraphInfo>("Entity")
                    .WithRequiredParameter<string>("PartId")
                    .RequiresSignedInUser(),
                    "InlineComments");
            }
        }
        /// <summary>
        /// Declares three required parameters (the CommentData under "Entity", IsDirectCommentReply
        /// and InitialReplyCount) plus an optional CommentData array under "ExtraReplies".
        /// </summary>
        public IViewActivity CommentReply
        {
            get
            {
                return Provider.Content<CommentReplyPageViewModel>(
                    vb => vb
                    .WithRequiredParameter<Solridex.Business.Contracts.CommentData>("Entity")
                    .WithRequiredParameter<bool>("IsDirectCommentReply")
                    .WithRequiredParameter<int>("InitialReplyCount")
                    .WithOptionalParameter<Solridex.Business.Contracts.CommentData[]>("ExtraReplies")
                    .RequiresSignedInUser(),
                    "CommentReply");
            }
        }
        /// <summary>
        /// Here "Entity" is a string array rather than a single object, and the required
        /// IsFromLibrary flag must be passed with it.
        /// </summary>
        public IViewActivity AddToReadingLists
        {
            get
            {
                return Provider.Content<AddToReadingListsPageViewModel>(
                    vb => vb
					.WithRequiredParameter<string[]>("Entity")
					.WithRequiredParameter<bool>("IsFromLibrary")
                    .RequiresSignedInUser(),
                    "AddToReadingLists");
            }
        }
		/// <summary>
		/// Username and IsFollowerTab are both required, so every show call names the user and
		/// states which tab it wants.
		/// </summary>
		public IViewActivity Follow
		{
			get
			{
				return Provider.Content<FollowPageViewModel>(
					vb => vb
					.WithRequiredParameter<string>("Username")
					.WithRequiredParameter<bool>("IsFollowerTab")
					.RequestGroupMultiplicity(GroupMultiplicity.Multiple)
					.RequiresSignedInUser(),
					"Follow");
			}
		}
		public IViewActivity ReadingListDetails
		{
			get
			{
				return Provider.Content<ReadingListDetailsPageViewModel>(
					vb => vb
					.WithRequiredParameter<Solridex.Business.Contracts.ReadingListData>("Entity")
					.RequiresSignedInUser(),
					"ReadingListDetails");
			}
		}
		public IViewActivity AddStories
		{
			get
			{
				return Provider.Content<AddStoriesPageViewModel>(
					vb => vb
					.WithRequiredParameter<Solridex.Business.Contracts.ReadingListData>("Entity")
					.RequiresSignedInUser(),
					"AddStories");
			}
		}

        /// <summary>
        /// The optional key is spelled "IsTargetingSpecificConversation", unlike
        /// ProfileMessagePost's "IsTargettingCurrentUserProfile". Each key must be passed exactly
        /// as it is written.
        /// </summary>
        public IViewActivity News
        {
            get
            {
                return Provider.Content<NewsPageViewModel>(
                    vb => vb
                    .WithOptionalParameter<bool>("IsTargetingSpecificConversation")
                    .RequiresSignedInUser(),
                    "News");
            }
        }

		public IViewActivity NotificationDetails
		{
			get
			{
				return Provider.Content<NotificationDetailsPageViewModel>(
					vb => vb
					.WithRequiredParameter<Notification>("Entity")
					.RequiresSignedInUser(),
					"NotificationDetails");
			}
		}        
        public IViewActivity MessageRecipientPicker
        {
            get
            {
                return Provider.Content<MessageRecipientPickerPageViewModel>(
                    vb => vb
                    .RequiresSignedInUser(),
                    "MessageRecipientPicker");
            }
        } 
        /// <summary>
        /// Both strings are required: the thread owner's username and the id of the parent message.
        /// </summary>
        public IViewActivity PublicMessageThread
        {
            get
            {
                return Provider.Content<PublicMessageThreadPageViewModel>(
                    vb => vb
                    .WithRequiredParameter<string>("ThreadOwnerUsername")
                    .WithRequiredParameter<string>("ParentMessageId")
                    .RequiresSignedInUser(),
                    "PublicMessageThread");
            }
        } 
		
		/// <summary>
		/// Media takes its MediaItem array under "Entity", while MediaViewer below takes the same
		/// type under "Items" along with a single required SelectedItem.
		/// </summary>
		public IViewActivity Media
		{
			get
			{
				return Provider.Content<MediaPageViewModel>(
					vb => vb
					.WithRequiredParameter<MediaItem[]>("Entity")
					.RequiresSignedInUser(),
					"Media");
			}
		}
		
		public IViewActivity MediaViewer
		{
			get
			{
				return Provider.Content<MediaViewerPageViewModel>(
					vb => vb
					.WithRequiredParameter<MediaItem[]>("Items")
					.WithRequiredParameter<MediaItem>("SelectedItem")
					.WithOptionalParameter<bool>("IsPreview")
					.RequiresSignedInUser(),
					"MediaViewer");
			}
		}
		
		/// <summary>
		/// This page and the next three diagnostics pages use the name-only overload, so they
		/// declare no parameters and no sign-in requirement.
		/// </summary>
		public IViewActivity Diagnostics
		{
			get
			{
				return Provider.Content<DiagnosticsPageViewModel>(
					"Diagnostics");
			}
		}
		
		public IViewActivity DiagLogging
		{
			get
			{
				return Provider.Content<LoggingPageViewModel>(
					"DiagLogging");
			}
		}

		public IViewActivity DiagPerformance
		{
			get
			{
				return Provider.Content<PerformancePageViewModel>(
					"DiagPerformance");
			}
		}

		public IViewActivity StyleGuideDiagnostics
		{
			get
			{
				return Provider.Content<StyleGuideDiagnosticsPageViewModel>(
					"StyleGuideDiagnostics");
			}
		}

		public IViewActivity Diagnostics_ViewActivitiesController
		{
			get
			{
				// Built through CommonActivities.Diagnostics(Provider) rather than
				// Provider.Content, and given only its activity name.
				return CommonActivities.Diagnostics(Provider).ViewActivitiesController(
					"Diagnostics_ViewActivitiesController");
			}
		}

        /// <summary>
        /// Resolves IActivityProvider from the container, so the provider must already be
        /// registered there. The ViewActivities instance exists only for the registration call, and
        /// the caller gets back just the filled registry.
        /// </summary>
        public static IViewActivityRegistry BuildRegistry(Container container)
        {
			var registry = new ViewActivityRegistry();
            new ViewActivities(container.Resolve<IActivityProvider>())
                .RegisterActivities(registry);
            return registry;
        }

		/// <summary>
		/// Private, so the only instances are the ones BuildRegistry creates.
		/// </summary>
		private ViewActivities(IActivityProvider provider)
		{
			Provider = provider;
		}

		/// <summary>
		/// Get-only and set once in the constructor. Every activity property reads it on each
		/// access.
		/// </summary>
		private IActivityProvider Provider { get; }

		/// <summary>
		/// Reads each property once and passes the result to Register, chaining on the registry
		/// that each call returns. Every activity property in this class appears here once, and
		/// ReportGroup is registered alongside Report. Report is read first, so the group lookup
		/// runs from the Report property before ReportGroup is registered. A new activity property
		/// must be added to this chain, or BuildRegistry will not register it.
		/// </summary>
		private void RegisterActivities(ViewActivityRegistry registry)
		{
			registry
				.Register(Diagnostics)
				.Register(DiagLogging)
				.Register(DiagPerformance)
				.Register(StyleGuideDiagnostics)
				.Register(Diagnostics_ViewActivitiesController)
				.Register(Authentication)
				.Register(Discover)
				.Register(DiscoverCategory)
                .Register(DiscoverContextPicker)
				.Register(DiscoverSectionDetails)
				.Register(LanguagesPicker)
				.Register(Browser)
				.Register(Story)
				.Register(StoryParts)
				.Register(StoryPartPicker)
				.Register(StoryReading)
				.Register(StoryReadingPreferences)
				.Register(EditStories)
				.Register(EditStory)
				.Register(EditStoryMoreInfoPicker)
				.Register(EditInformationPicker)
				.Register(EditStoryMissingInformation)
				.Register(EditStoryPart)
				.Register(StoryLicensePicker)
				.Register(ReorderStoryParts)
				.Register(CategoryPicker)
				.Register(Tags)
				.Register(StoryTagsPicker)
				.Register(Library)
				.Register(SortLibraryPicker)
				.Register(Profile)
				.Register(Search)
                .Register(QuickSearch)
				.Register(PartComments)
				.Register(InlineComments)
				.Register(CommentReply)
				.Register(Report)
				.Register(ReportGroup)
				.Register(AddToReadingLists)
				.Register(ChangeUsername)
				.Register(ChangeEmail)
				.Register(ChangePassword)
				.Register(ReadingPreferences)
				.Register(ReadingListDetails)
				.Register(AddStories)
				.Register(News)
                .Register(NotificationDetails)
				.Register(MessageRecipientPicker)
                .Register(PublicMessageThread)
                .Register(ProfileMessagePost)
				.Register(SearchYoutubePicker)
                .Register(StoryPicker)
                .Register(ReadingListPicker)
                .Register(Media)
                .Register(MediaViewer)
				.Register(Settings)
				.Register(EditProfile)
				.Register(AccountSettings)
				.Register(About)
                .Register(Follow)
				.Register(GetStarted);
		}
	}
}
