/*
 * Builds the app's layout registry, which maps each navigation name to a page type and the
 * presenter that shows it. BuildRegistry makes a Layouts instance whose constructor first creates
 * the presenters from the visual root. It then passes RegisterLayouts to the registry's Apply, so
 * every registration reads presenters that are already set. The menu and modal-popup presenters
 * each get a behavior that creates and binds their own view model through Schedulers.Default. The
 * diagnostics presenter is the visual root itself.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Media.Animation;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Components.Search;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Views.Activities.Layouting;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using Solridex.Presentation.Presenters;
using Solridex.Views.Content.Browser;
using Solridex.Views.Content.Diagnostics;
using Solridex.Views.Content.Library;
using Solridex.Views.Layouting;
using Solridex.Views.Pages.Authentication;
using Solridex.Views.Pages.Comments;
using Solridex.Views.Pages.Diagnostics;
using Solridex.Views.Pages.Discover;
using Solridex.Views.Pages.GetStarted;
using Solridex.Views.Pages.Languages;
using Solridex.Views.Pages.Library;
using Solridex.Views.Pages.Media;
using Solridex.Views.Pages.Messages;
using Solridex.Views.Pages.News;
using Solridex.Views.Pages.Pickers;
using Solridex.Views.Pages.Profile;
using Solridex.Views.Pages.ReadingList;
using Solridex.Views.Pages.Report;
using Solridex.Views.Pages.Search;
using Solridex.Views.Pages.Settings;
using Solridex.Views.Pages.StoryEdit;
using Solridex.Views.Pages.Story;
using Windows.UI.Xaml.Controls;
using ViewActivitiesController = Solridex.Views.Content.Diagnostics.ViewActivitiesController;

namespace Solridex.Views.Activities
{
	[SuppressMessage("Umbrella.Analyzers", "NV2004", Justification = "Layouts registry building")]
	public class Layouts
	{
		/// <summary>
		/// The presenter properties are set only during construction and read by RegisterLayouts;
		/// they stay private so callers reach pages only through the built registry.
		/// </summary>
		private IViewPresenter MenuPresenter { get; set; }

		private IViewPresenter DiagnosticsPresenter { get; set; }

		private IViewPresenter ModalPopupPresenter { get; set; }

		private IViewPresenter PopupPresenter { get; set; }

		public IServiceLocator ServiceLocator { get; }

		public IViewPresenter VisualRoot { get; }

		/// <summary>
		/// Resolved from the service locator under the key "DispatcherNormal" on every read; the
		/// result is never cached here.
		/// </summary>
		public IScheduler Dispatcher => ServiceLocator.GetInstance<IScheduler>("DispatcherNormal");

		public static ILayoutRegistry BuildRegistry(IServiceLocator serviceLocator, IViewPresenter visualRoot)
		{
			// The Layouts instance exists only to supply RegisterLayouts as the callback; its
			// constructor has already run InitPresenters, so no presenter passed to RegisterPage
			// is still unset.
			return new LayoutRegistry().Apply(new Layouts(serviceLocator, visualRoot).RegisterLayouts);
		}

		/// <summary>
		/// Private so instances come only from BuildRegistry, which guarantees the presenters are
		/// built before registration.
		/// </summary>
		private Layouts(IServiceLocator serviceLocator, IViewPresenter visualRoot)
		{
			this.ServiceLocator = serviceLocator;
			this.VisualRoot = visualRoot;

			InitPresenters();
		}

		private void InitPresenters()
		{
			// Sets a static flag on CommandProvider2, so the value applies to every user of that
			// type, not only to the pages registered here.
			CommandProvider2.DisableEventThreadCapture = false;

			// The calls are independent of one another; what matters is that all of them finish
			// before RegisterLayouts runs.
			InitMenuPresenter();
			InitDiagnosticsPresenter();
			InitModalPopupPresenter();
			InitPopupPresenter();
		}

		private void InitPopupPresenter()
		{
			// The lambda picks the element inside the PopupPresenter control that hosts page
			// content; the string is the name passed to Create.
			PopupPresenter = ViewPresenter<PopupPresenter>.Create<PopupPresenter>(
				VisualRoot,
				(PopupPresenter p) => p.Host,
				"ModalPopupPresenter");
		}

		private void InitModalPopupPresenter()
		{
			var presenter = ViewPresenter<ModalPopupPresenter>.Create<ModalPopupPresenter>(
				VisualRoot,
				(ModalPopupPresenter p) => p.Host,
				"ModalPopupPresenter");

			// The behavior receives the presenter's element and schedules the creation of a
			// ModalPopupPresenterViewModel bound to it; the factory's loader lambda simply returns
			// that same element.
			presenter.AddBehavior(menu =>
			{
				// The view model is created off the calling context through Schedulers.Default,
				// and the cancellation token from ScheduleTask is passed on so the creation can be
				// cancelled.
				return Schedulers.Default.ScheduleTask(async (ct, c) => await ServiceLocator.GetInstance<IViewModelFactory>().CreateAndBind(
					ct,
					typeof(ModalPopupPresenterViewModel),
					async _ => menu,
					ServiceLocator));
			});
			
			// Modal pages use the dedicated modal entrance and exit animations rather than the
			// page transition used by the menu presenter.
			presenter.Entrance = Animations.ModalEntrance;
			presenter.Exit = Animations.ModalExit;

			ModalPopupPresenter = presenter;
		}

		private void InitMenuPresenter()
		{
			// The host is the presenter's Child as a Grid; an as-cast yields null if Child is not
			// a Grid.
			var presenter = ViewPresenter<MenuPresenter>.Create<MenuPresenter>(
				VisualRoot,
				(MenuPresenter p) => (p.Child as Grid),
				"MenuPresenter");

			// Same pattern as the modal popup: the MenuPresenterViewModel is created and bound to
			// the menu element itself.
			presenter.AddBehavior(menu =>
			{
				return Schedulers.Default.ScheduleTask(async (ct, c) => await ServiceLocator.GetInstance<IViewModelFactory>().CreateAndBind(
					ct,
					typeof(MenuPresenterViewModel),
					async _ => menu,
					ServiceLocator));
			});

			// Every page registered on MenuPresenter navigates with this page transition.
			presenter.Transition = Animations.PageTransition;

			MenuPresenter = presenter;
		}

		private void InitDiagnosticsPresenter()
		{
			// Diagnostics content is placed straight into the visual root, with no presenter of
			// its own and no animation or behavior set here.
			DiagnosticsPresenter = VisualRoot;
		}

		private void RegisterLayouts(LayoutRegistry registry)
		{
			// Each call pairs a page type with a presenter and a navigation name; the fluent chain
			// returns the registry so the calls can follow one another.
			registry
				.RegisterPage<AuthenticationPage>(MenuPresenter, "Authentication")
				.RegisterPage<DiscoverPage>(MenuPresenter, "Discover")
				.RegisterPage<DiscoverPage>(MenuPresenter, "DiscoverCategory")
				.RegisterPage<DiscoverSectionDetailsPage>(MenuPresenter, "DiscoverSectionDetails")
				.RegisterPage<QuickSearchPopupPage>(PopupPresenter, "QuickSearch")
				.RegisterPage<DiscoverContextPickerPage>(MenuPresenter, "DiscoverContextPicker")
				.RegisterPage<StoryPartPickerPage>(MenuPresenter, "StoryPartPicker")
				.RegisterPage<MediaViewerPage>(MenuPresenter, "MediaViewer")
				.RegisterPage<SortLibraryPicker>(MenuPresenter, "SortLibraryPicker")
				.RegisterPage<StoryReadingPreferencesPage>(ModalPopupPresenter, "StoryReadingPreferences")
				.RegisterPage<StoryPartsPage>(ModalPopupPresenter, "StoryParts")
				.RegisterPage<LanguagesPickerPage>(MenuPresenter, "LanguagesPicker")
				.RegisterPage<EditInformationPickerPage>(MenuPresenter, "EditInformationPicker")
				.RegisterPage<CategoryPicker>(MenuPresenter, "CategoryPicker")
				.RegisterPage<StoryTagsPickerPage>(MenuPresenter, "StoryTagsPicker")
				.RegisterPage<StoryLicensePickerPage>(MenuPresenter, "StoryLicensePicker")
				.RegisterPage<MediaPage>(MenuPresenter, "Media")
				.RegisterPage<GetStartedPage>(MenuPresenter, "GetStarted")
				.RegisterPage<BrowserView>(MenuPresenter, "Browser")
				.RegisterPage<LibraryPage>(MenuPresenter, "Library")
				.RegisterPage<StoryReadingPage>(MenuPresenter, "StoryReading")
				.RegisterPage<StoryPage>(MenuPresenter, "Story")
				.RegisterPage<TagsPage>(MenuPresenter, "Tags")
				.RegisterPage<EditStoriesPage>(MenuPresenter, "EditStories")
				.RegisterPage<EditStoryPage>(MenuPresenter, "EditStory")
				.RegisterPage<EditStoryPartPage>(MenuPresenter, "EditStoryPart")
				.RegisterPage<ReorderStoryPartsPage>(MenuPresenter, "ReorderStoryParts")
				.RegisterPage<EditStoryMissingInformationPage>(MenuPresenter, "EditStoryMissingInformation")
				.RegisterPage<EditStoryMoreInfoPickerPage>(MenuPresenter, "EditStoryMoreInfoPicker")
				.RegisterPage<SearchYoutubePickerPage>(MenuPresenter, "SearchYoutubePicker")
				.RegisterPage<StoryPickerPage>(MenuPresenter, "StoryPicker")
				.RegisterPage<ReadingListPickerPage>(MenuPresenter, "ReadingListPicker")
				.RegisterPage<ReportPage>(MenuPresenter, "Report")
				.RegisterPage<SearchPage>(MenuPresenter, "Search")
				.RegisterPage<PartCommentsPage>(MenuPresenter, "PartComments")
				.RegisterPage<InlineCommentsPage>(MenuPresenter, "InlineComments")
				.RegisterPage<CommentReplyPage>(MenuPresenter, "CommentReply")
				.RegisterPage<AddToReadingListsPage>(MenuPresenter, "AddToReadingLists")
				.RegisterPage<ReadingListDetailsPage>(MenuPresenter, "ReadingListDetails")
				.RegisterPage<AddStoriesPage>(MenuPresenter, "AddStories")
				.RegisterPage<FollowPage>(MenuPresenter, "Follow")
				.RegisterPage<ProfilePage>(MenuPresenter, "Profile")
				.RegisterPage<ProfileMessagePostPage>(ModalPopupPresenter, "ProfileMessagePost")
				.RegisterPage<NewsPage>(MenuPresenter, "News")
				.RegisterPage<NotificationDetailsPage>(MenuPresenter, "NotificationDetails")
				.RegisterPage<MessageRecipientPickerPage>(ModalPopupPresenter, "MessageRecipientPicker")
				.RegisterPage<PublicMessageThreadPage>(MenuPresenter, "PublicMessageThread")
				.RegisterPage<SettingsPage>(MenuPresenter, "Settings")
				.RegisterPage<EditProfilePage>(MenuPresenter, "EditProfile")
				.RegisterPage<AccountSettingsPage>(MenuPresenter, "AccountSettings")
				.RegisterPage<ChangeUsernamePage>(MenuPresenter, "ChangeUsername")
				.RegisterPage<ChangeEmailPage>(MenuPresenter, "ChangeEmail")
				.RegisterPage<ChangePasswordPage>(MenuPresenter, "ChangePassword")
				.RegisterPage<ReadingPreferencesPage>(MenuPresenter, "ReadingPreferences")
				.RegisterPage<AboutPage>(MenuPresenter, "About")
				.RegisterPage<ViewActivitiesController>(DiagnosticsPresenter, "Diagnostics_ViewActivitiesController")
				.RegisterPage<DiagnosticsPage>(MenuPresenter, "Diagnostics")
				.RegisterPage<LoggingPage>(MenuPresenter, "DiagLogging")
				.RegisterPage<PerformancePage>(MenuPresenter, "DiagPerformance")
				.RegisterPage<StyleGuideDiagnosticsPage>(MenuPresenter, "StyleGuideDiagnostics");
		}
	}
}
