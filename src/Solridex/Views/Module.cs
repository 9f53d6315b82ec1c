using System.Reactive.Concurrency;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Activities;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Navigation.Pickers;
using velneNex.Umbrella.Presentation.PageState;
using velneNex.Umbrella.Services.Contract.Persistence;
using velneNex.Umbrella.Services.Input;
using velneNex.Umbrella.Services.Persistence;
using velneNex.Umbrella.Utilities.Services.ApplicationViewState;
using velneNex.Umbrella.Views.Activities.Layouting;
using velneNex.Umbrella.Views.Contracts;
using velneNex.Umbrella.Views.Services;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using Solridex.Business.Contracts;
using Solridex.Business.Entities;
using Solridex.Presentation.Content.Diagnostics;
using Solridex.Presentation.Layout;
using Solridex.Presentation.Services;
using Solridex.Presentation.Tombstonning;
using Solridex.Views.Activities;
using Solridex.Views.Converters;
using Windows.UI.Xaml;

namespace Solridex.Views
{
	/// <summary>
	/// Registers what the views layer owns: the activities controller and its layouts, the
	/// services that watch the screen (back button, screen properties, page state, diagnostics
	/// keys), the pickers, and the resources the views read.
	/// </summary>
	public static class Module
	{
		/// <summary>
		/// Process-wide services, shared by every window.
		/// </summary>
		public static void InitializeCore(Container container)
		{
			container.Register<IBackButtonManager>(c => new BackButtonManager());

			// Nothing is persisted across a termination: the app saves no state when suspended.
			container.Register<IPersistentStoreProvider>(c => new NullPersistentStore());
		}

		/// <summary>
		/// App.xaml is empty, so the app's converters are placed in the application resources
		/// here, each under its class name.
		/// </summary>
		public static void InitConvertersAndResources(ResourceDictionary appResources, Container container, IScheduler dispatcher)
		{
			AddResource(appResources, new AuthenticationSelectedItemConverter());
			AddResource(appResources, new BreakDebugConverter());
			AddResource(appResources, new DebugConverter());
			AddResource(appResources, new FromParagraphToParagraphIdConverter());
			AddResource(appResources, new LibraryModeToVisibilityConverter());
			AddResource(appResources, new LibraryTabControlSelectedItemConverter());
			AddResource(appResources, new NotificationToSenderDisplayStringConverter());
			AddResource(appResources, new NumericComparisonToBooleanConverter());
			AddResource(appResources, new PageStateToCustomValueConverter());
			AddResource(appResources, new SolidColorBrushToColorConverter());
			AddResource(appResources, new SolridexClientExceptionToErrorMessageConverter());
			AddResource(appResources, new ToUpperConverter());
		}

		/// <summary>
		/// The page state (size and orientation of the window) of this window: a service for the
		/// view models and the "PageState" resource for the views.
		/// </summary>
		public static void InitStates(ResourceDictionary appResources, Container container, IScheduler dispatcher)
		{
			container.Register<IStateService<PageState>>(c => new PageStateServiceAdapter<PageState>(c.Resolve<IApplicationViewStateService>()));

			var pageState = new EnumObservableSourcePageState();
			pageState.Init(() => container.Resolve<IStateService<PageState>>().ObserveState(), dispatcher);
			appResources["PageState"] = pageState;
		}

		/// <summary>
		/// The services of one window, whose screens are shown in <paramref name="visualRoot"/>.
		/// </summary>
		public static void Initialize(Container container, IViewPresenter visualRoot)
		{
			container.Register<IViewActivitiesController>(c =>
				new ZombieActivitiesController(
					new ViewActivitiesController(
						c.Resolve<IViewActivityRegistry>(),
						Layouts.BuildRegistry(c, visualRoot),
						c.Resolve<IActivityLauncher>(),
						c.Resolve<IViewModelFactory>(),
						c.ResolveNamed<IScheduler>("DispatcherNormal"),
						Schedulers.Default)));

			container.Register<IScreenPropertiesService>(c =>
				new ActivityScreenPropertiesService(
					c.Resolve<IViewActivitiesController>(),
					c.ResolveNamed<IScheduler>("DispatcherNormal")));

			container.Register<IDiagnosticListener>(c =>
				new DiagnosticListener(
					() => c.Resolve<IViewActivitiesController>(),
					c.ResolveNamed<IScheduler>("DispatcherNormal")));

			container.Register<IPickerService>(c => RegisterPickers(new ViewActivityPickerService(() => c.Resolve<IViewActivitiesController>())));
		}

		/// <summary>
		/// Each picked type and the activity (Presentation/Activities/ViewActivities.cs) that picks it.
		/// </summary>
		private static IPickerService RegisterPickers(ViewActivityPickerService service)
		{
			return service
				.Register<Category>("DiscoverContextPicker")
				.Register<LanguageData>("LanguagesPicker")
				.Register<SortCategory>("SortLibraryPicker")
				.Register<SimpleCategory>("CategoryPicker")
				.Register<StoryLicenseKind>("StoryLicensePicker")
				.Register<StoryLicenseKind?>("StoryLicensePicker")
				.Register<string[]>("StoryTagsPicker")
				.Register<string>("EditInformationPicker")
				.Register<StoryMoreInfoData>("EditStoryMoreInfoPicker")
				.Register<PartData>("StoryPartPicker")
				.Register<YoutubeItemData>("SearchYoutubePicker")
				.Register<StoryData>("StoryPicker")
				.Register<ReadingListData>("ReadingListPicker")
				.Register<UserPickerItem>("MessageRecipientPicker");
		}

		private static void AddResource(ResourceDictionary resources, object resource)
		{
			resources[resource.GetType().Name] = resource;
		}
	}
}
