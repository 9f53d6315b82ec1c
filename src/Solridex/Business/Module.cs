/*
 * Registers the business layer's repositories and services in the IoC container. Each registration
 * is a factory delegate that resolves its dependencies from the container only when it runs, so a
 * dependency may be registered after the service that needs it. InitializeCore registers the core
 * set through InitializeFast and then sets two static query flags. InitializeWithDispatcher is a
 * separate call for the Facebook and Google services, which need the UI dispatcher scheduler
 * passed in, so those services can only be resolved after it runs. Several factories resolve
 * settings, serializer, scheduler and application-state services that this class does not register
 * itself.
 */
using ApplicationFramework.Concurrency;
using ApplicationFramework.Contracts;
using ApplicationFramework.Repositories;
using ApplicationFramework.Services;
using CommonServiceLocator;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Services.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState;
using velneNex.Umbrella.Web.Query;
using velneNex.Umbrella.Web.Query.Cache;
using System.Net.Http;
using System.Reactive.Concurrency;
using Windows.Storage;
using Solridex.Business.Contracts;
using Solridex.Business.Repositories;
using Solridex.Business.Services;

namespace Solridex.Business
{
    public static class Module
    {
        public static void InitializeCore(Container container)
        {
            InitializeFast(container);

            // These are static properties, so they change query behaviour for the whole process,
            // not only for queries built through this container.
            QueryExecutionExtensions.UseNewHttpStack = true;
            QueryCacheExtensions.EnableEmptyObservable = true;
        }

        static void InitializeFast(Container container)
        {
            container.Register<IQueryCoordinator>(c => new QueryCoordinator());
            // This is a named registration. SearchService looks it up by the same "RecentSearches"
            // name, so the two strings must stay equal. The JSON serializer is resolved by name
            // when this factory runs.
            container.Register<IDataPersister<string[]>>("RecentSearches",
                c => new StorageDataPersister<string[]>(
                    serializer: container.ResolveNamed<ISerializer>("JsonSerializer"),
                    resourceName: "RecentSearches"));

            RegisterRepositories(container);
            RegisterBusinessServices(container);

            // The factory receives the container itself and the ServiceRequests background
            // scheduler from the scheduler provider.
            container.Register<IQueryBuilderFactory>(c =>
                new QueryBuilderFactory(c,
                    c.Resolve<IBackgroundSchedulerProvider<SchedulerScope>>().ServiceRequests()));
        }

        public static void InitializeWithDispatcher(Container container, IScheduler dispatcherScheduler)
        {
            // This is registered by name, and the IFacebookConnect factory below resolves it with
            // the same "FacebookRepository" string.
            container.Register<IRepository>("FacebookRepository",
                c => new FacebookRepository(c, "2.4"));

            container.Register<IFacebookConnect>(c =>
                new FacebookConnectService(
                    c.ResolveNamed<IRepository>("FacebookRepository"),
                    c.Resolve<IApplicationStateService>(),
                    dispatcherScheduler,
                    "YOUR_FACEBOOK_APP_ID"));

            // IFacebookService depends on IFacebookConnect, which needs dispatcherScheduler. It
            // therefore exists only in containers where InitializeWithDispatcher has been called.
            container.Register<IFacebookService>(c =>
                new FacebookService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<IFacebookConnect>(),
                    c.Resolve<ISettingsService<string>>()));

            container.Register<IGoogleService>(c => new GoogleService(c.Resolve<IRepositoryProvider>(), dispatcherScheduler)
                );
        }

        static void RegisterRepositories(Container container)
        {
            // Each of the three repositories uses SOLRIDEX_SERVER when that variable is set.
            // Setting it points all three at the same server. When it is unset, each repository
            // falls back to its own default address.
            container.Register<IRepository>("V4Repository",
                c => new CustomRepository(c, System.Environment.GetEnvironmentVariable("SOLRIDEX_SERVER") ?? "https://api.storyhub.example"));

            container.Register<IRepository>("V3AndV2Repository",
                c => new CustomRepository(c, System.Environment.GetEnvironmentVariable("SOLRIDEX_SERVER") ?? "https://www.storyhub.example"));

            container.Register<IRepository>("GoogleRepository",
                c => new CustomRepository(c, System.Environment.GetEnvironmentVariable("SOLRIDEX_SERVER") ?? "https://www.googleapis.com"));

            // Almost every service registered below gets its data access through this provider
            // rather than through a named repository.
            container.Register<IRepositoryProvider>(
                c => new RepositoryProvider(c));
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage",
            "NV2005",
            Justification = "IoC")]
        static void RegisterBusinessServices(Container container)
        {
            // AuthenticationService runs on the GenericBackgroundProcessing scheduler, and
            // LibraryService is given the same scheduler. Most other services take
            // IAuthenticationService as a dependency.
            container.Register<IAuthenticationService>(c =>
                new AuthenticationService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<ISettingsService<string>>(),
                    c.Resolve<IBackgroundSchedulerProvider<SchedulerScope>>().GenericBackgroundProcessing()
                ));

            container.Register<ILanguagesService>(c =>
                new LanguagesService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<IAuthenticationService>()));

            // Resolving DiscoverService resolves LanguagesService, which in turn resolves
            // AuthenticationService.
            container.Register<IDiscoverService>(c =>
                new DiscoverService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<ILanguagesService>(),
                    c.Resolve<ISettingsService<string>>()));

            container.Register<ISearchService>(c =>
                new SearchService(
                    c.Resolve<IRepositoryProvider>(),
                    c.ResolveNamed<IDataPersister<string[]>>("RecentSearches")));

            // INotificationsService is registered later, in RegisterUserServices. This works
            // because the lookup happens only when this factory is invoked.
            container.Register<IPollingService>(c =>
                new PollingService(
                    c.Resolve<INotificationsService>()));

            RegisterStoryServices(container);
            RegisterAnalyticsServices(container);
            RegisterUserServices(container);
        }

        [System.Diagnostics.CodeAnalysis.SuppressMessage("velnenex.Usage",
            "NV2005",
            Justification = "IoC")]
        static void RegisterStoryServices(Container container)
        {
            container.Register<IStoryStorageService>(c =>
                new StoryStorageService(
                    c.Resolve<IAuthenticationService>()));

            // With Scheduler.Immediate, sort work runs synchronously on the thread that requests
            // it.
            container.Register<ISortService>(c => new SortService(Scheduler.Immediate));

            container.Register<ILibraryService>(c =>
                new LibraryService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<ISettingsService<string>>(),
                    c.Resolve<IAuthenticationService>(),
                    c.Resolve<ISerializer>(),
                    c.Resolve<IBackgroundSchedulerProvider<SchedulerScope>>().GenericBackgroundProcessing(),
                    c.Resolve<ISortService>(),
                    c.Resolve<IStoryStorageService>(),
                    c.Resolve<IBackgroundTransferService>()));

            // IRichTextFormatService is registered at the end of this method. As with the other
            // factories, it only has to be registered before IStoryService is first resolved.
            container.Register<IStoryService>(c =>
                new StoryService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<ISettingsService<string>>(),
                    c.Resolve<ILibraryService>(),
                    c.Resolve<IRichTextFormatService>(),
                    c.Resolve<IAuthenticationService>()));

            // ReadingListService gets the library's default scheduler directly, not a scheduler
            // from IBackgroundSchedulerProvider.
            container.Register<IReadingListService>(c =>
                new ReadingListService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<IAuthenticationService>(),
                    velneNex.Umbrella.Concurrency.Schedulers.Default));
            container.Register<ISortService>(c => new SortService(Scheduler.Immediate));
            container.Register<ICommentsService>(c =>
                new CommentsService(c.Resolve<IRepositoryProvider>(), c.Resolve<ISettingsService<string>>()));

            container.Register<IRichTextFormatService>(c => new RichTextFormatService());
        }

        static void RegisterAnalyticsServices(Container container)
        {
            // PrometheusService depends on the repository provider, authentication, settings and
            // the serializer.
            container.Register<IPrometheusService>(c =>
                new PrometheusService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<IAuthenticationService>(),
                    c.Resolve<ISettingsService<string>>(),
                    c.Resolve<ISerializer>()));
        }

        static void RegisterUserServices(Container container)
        {
            container.Register<IProfileService>(c =>
                new ProfileService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<IAuthenticationService>(),
                    c.Resolve<ISettingsService<string>>()
                    ));

            container.Register<IReportService>(c =>
                new ReportService(c.Resolve<IRepositoryProvider>(), c.Resolve<IAuthenticationService>()));

            container.Register<IIgnoreService>(c => new IgnoreService(c.Resolve<IRepositoryProvider>()));

            container.Register<IMessagesService>(c =>
                new MessagesService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<IAuthenticationService>()));

            container.Register<INewsService>(c =>
                new NewsService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<IAuthenticationService>()));

            // PollingService, registered in RegisterBusinessServices, resolves this registration,
            // so changing this interface's registration also affects polling.
            container.Register<INotificationsService>(c =>
                new NotificationsService(
                    c.Resolve<IRepositoryProvider>(),
                    c.Resolve<IAuthenticationService>(),
                    c.Resolve<ISettingsService<string>>()));
        }
    }
}
