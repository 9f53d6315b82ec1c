/*
 * Builds the app's dependency containers and its shell, and connects the ways the app can be
 * activated to the first page it shows. GetCoreContainer creates one root container the first time
 * it is called and registers the global service locator, performance counters, schedulers, loggers
 * and core services in that container. GetContainer creates a child of that root for each view,
 * adds named dispatcher schedulers and common services, and starts them. InitSecondaryView adds
 * main-app services to such a child, starts them, binds a Shell view model and places the shell in
 * the window. The Init overloads hand InitMainApp a navigation callback and a state-push action
 * chosen by activation kind.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using ApplicationFramework.Concurrency;
using ApplicationFramework.Contracts;
using ApplicationFramework.Serialization;
using ApplicationFramework.Services;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Logging;
using velneNex.Umbrella.Logging.Default;
using velneNex.Umbrella.Patterns.IoC;
using velneNex.Umbrella.Patterns.Persistence;
using velneNex.Umbrella.Patterns.Serialization;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Resources;
using velneNex.Umbrella.Presentation.Messaging.Prompt;
using velneNex.Umbrella.Presentation.Messaging.Show;
using velneNex.Umbrella.Services.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.BackgroundTransfer;
using velneNex.Umbrella.Services.Contract.Diagnostics;
using velneNex.Umbrella.Services.Contract.Settings;
using velneNex.Umbrella.Services.Diagnostics;
using velneNex.Umbrella.Services.Input;
using velneNex.Umbrella.Services.Messaging;
using velneNex.Umbrella.Services.Settings;
using velneNex.Umbrella.Views.Contracts;
using velneNex.Umbrella.Views.Controls.Diagnostics;
using velneNex.Umbrella.Views.Messaging;
using velneNex.Umbrella.Views.Messaging.DisplayStrategies;
using velneNex.Umbrella.Views.Messaging.Prompt;
using velneNex.Umbrella.Views.Messaging.Show;
using velneNex.Umbrella.Views.Services.AppBar;
using velneNex.Umbrella.Views.Services.ApplicationViewState;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using velneNex.Umbrella.Views.WinRT.Extensions;
using velneNex.Umbrella.Views.WinRT.Messaging.DisplayStrategies;
using velneNex.Umbrella.Views.Status;
using velneNex.Umbrella.Web.Cache;
using velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState;
using velneNex.Umbrella.WinRT.Utilities.Services.AppBar;
using velneNex.Umbrella.WinRT.Utilities.Services.Share;
using velneNex.Umbrella.WinRT.Utilities.Status;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Utilities.Services.ApplicationViewState;
using velneNex.Umbrella.Utilities.Tiles;
using Solridex.Business;
using Solridex.Business.Contracts;
using Solridex.Business.Extensions;
using Solridex.Client;
using Solridex.Presentation;
using Solridex.Presentation.Activities;
using Solridex.Presentation.Content.Diagnostics;
using Solridex.Presentation.Shell;
using Solridex.Presentation.Tombstonning;
using Solridex.Support;
using Solridex.Tiles;
using Solridex.Views;
using Windows.ApplicationModel.Activation;
using Windows.Storage;
using Windows.UI.Core;
using Windows.UI.ViewManagement;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

namespace Solridex
{
    /// <summary>
    /// The main Application class.
    /// </summary>
    [SuppressMessage("", "NV2004", Justification = "IoC Wire-up")]
    [SuppressMessage("", "NV2003", Justification = "IoC Wire-up")]
    public partial class Module : IDisposable
    {
        /// <summary>
        /// Performance counter service that times each setup step through Measure(name, action).
        /// GetCoreContainer sets it. Every Measure call comes after GetCoreContainer, and
        /// GetContainer calls GetCoreContainer first.
        /// </summary>
        private IPerformanceCountersService _perf;
        /// <summary>
        /// Stays null until InitializeLoggers runs. HandleException checks it, so exceptions raised
        /// before that point are dropped rather than logged.
        /// </summary>
        private ILog _log;

        /// <summary>
        /// Resolved from the core container after RegisterCoreServices. The Init callbacks and the
        /// window VisibilityChanged handler use it.
        /// </summary>
        private IApplicationStateService _applicationStateService;
        /// <summary>
        /// Set by InitializeSchedulers. It must be set before RegisterLegacySchedulers,
        /// InitializeLoggers and the RegisterCoreServices factories run, because all of them read
        /// it.
        /// </summary>
        private IBackgroundSchedulerProvider<SchedulerScope> _schedulerProvider;

        /// <summary>
        /// Root container, created once by GetCoreContainer. A non-null value also stops
        /// GetCoreContainer from building it again. Dispose releases it.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Container _coreContainer;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Container _mainAppContainer;

        /// <summary>
        /// If your application can be activated in a way that was not anticipated when you wrote your project, you have to check for these activation cases and handle them here
        /// </summary>
        /// <param name="args">The <see cref="ILaunchActivatedEventArgs"/> instance containing the event data.</param>
        public void Init(LaunchActivatedEventArgs args)
        {
            // Launch activation. The callback gets a cancellation token and a locator. It
            // navigates only when the app did not just run or resume: NotRunning or Terminated
            // shows Discover, while Running or Suspended skips navigation. The last argument
            // pushes the launch args to the application state service.
            InitMainApp(
                args,
                async (ct, locator) =>
                {
                    // Only perform a discover activation if it's not a resume.
                    if ((args.PreviousExecutionState != ApplicationExecutionState.Running) &&
                        (args.PreviousExecutionState != ApplicationExecutionState.Suspended))
                    {
                        // Discover is awaited before the share restore starts, so any restored
                        // share state is applied after Discover has been shown.
                        await locator.GetInstance<IViewActivitiesController>().ShowDiscover(ct);

                        // The cast works only while the registered IShareSourceContractService is
                        // a ZombieShareSourceContractService, as RegisterMainAppServices registers
                        // it. Any other implementation makes this line throw InvalidCastException.
                        await ((ZombieShareSourceContractService)locator.GetInstance<IShareSourceContractService>()).TryRestore(ct, args);
                    }
                },
                () => _applicationStateService.PushLaunched(args));
        }

        /// <summary>
        /// If your application can be activated in a way that was not anticipated when you wrote your project, you have to check for these activation cases and handle them here
        /// </summary>
        /// <param name="args">The <see cref="SearchActivatedEventArgs"/> instance containing the event data.</param>
        public void Init(SearchActivatedEventArgs args)
        {
            // Search activation shows Discover whatever the previous execution state was, and then
            // pushes the search args to the application state service.
            InitMainApp(
                args,
                async (ct, locator) =>
                {
                    await locator.GetInstance<IViewActivitiesController>().ShowDiscover(ct);
                },
                () => _applicationStateService.PushSearchActivated(args));
        }

        /// <summary>
        /// Initializes the specified args.
        /// </summary>
        /// <param name="args">The args.</param>
        public void Init(IContinuationActivatedEventArgs args)
        {
            // Continuation activation pushes no application state, because its action is empty.
            // Navigation happens only on a fresh start. Continue runs in every case, so an app
            // that was running or suspended still receives the continuation data.
            InitMainApp(
                args,
                async (ct, locator) =>
                {
                    // Resolved once, then shared by the navigation step and the
                    // ContinuationService.
                    var viewActivitiesController = locator.GetInstance<IViewActivitiesController>();

                    // Only perform a discover activation if it's not a resume.
                    if ((args.PreviousExecutionState != Windows.ApplicationModel.Activation.ApplicationExecutionState.Running) &&
                        (args.PreviousExecutionState != Windows.ApplicationModel.Activation.ApplicationExecutionState.Suspended))
                    {
                        await this.NavigateToContinuationPage(ct, locator, viewActivitiesController, args);
                    }

                    await new ContinuationService(viewActivitiesController).Continue(ct, args);
                },
                () => { });
        }

        /// <summary>
        /// Chooses the first page for a continuation. The page flag records whether a case already
        /// showed a page; if none did, Discover is shown at the end. For example,
        /// PickFileContinuation with Page "Profile" shows the current user's profile and skips the
        /// fallback.
        /// </summary>
        private async Task NavigateToContinuationPage(CancellationToken ct, IServiceLocator serviceLocator, IViewActivitiesController viewActivitiesController, IContinuationActivatedEventArgs args)
        {
            // Starts as false, and only a case that shows a page sets it to true. Kinds with no
            // case here leave it false, so they get Discover.
            var page = false as bool?;

            switch (args.Kind)
            {
                // Shows Discover itself and sets the flag, so the fallback below does not show
                // Discover a second time.
                case ActivationKind.WebAuthenticationBrokerContinuation:
                    await viewActivitiesController.ShowDiscover(ct);
                    page = true;
                    break;

                case ActivationKind.PickFileContinuation:
                    // The current user is fetched before the Page value is checked, so this lookup
                    // happens even when Page is missing or unknown.
                    var userData = await serviceLocator.GetInstance<IAuthenticationService>().GetCurrentUser(ct);
                    // Using as string gives null when the key is absent or holds a non-string
                    // value. The IsNullOrEmpty check below handles both.
                    var openPicker = args.ContinuationData.GetValueOrDefault("Page") as string;

                    if (openPicker.IsNullOrEmpty())
                    {
                        // The flag stays false here, so the fallback shows Discover after the
                        // error is logged.
                        this.Log().Error("The PickFileContinuation requires a continuation page. None was provided.");
                    }
                    else if (openPicker == "Profile")
                    {
                        // The profile page needs the username of the user fetched above.
                        await viewActivitiesController.ShowProfile(ct, userData.Username);
                        page = true;
                    }
                    else if (openPicker == "EditProfile")
                    {
                        await viewActivitiesController.ShowEditProfile(ct);
                        page = true;
                    }
                    else
                    {
                        // An unknown Page value is logged and then falls through to Discover.
                        this.Log().Error(string.Format("The requested page {0} is not registered to handle a PickFileContinuation.", openPicker));
                    }
                    break;
            }

            // If no continuation provided a specific page, show the default page, Discover.
            if (page != true)
            {
                await viewActivitiesController.ShowDiscover(ct);
            }
        }

        /// <summary>
        /// Initializes a view for a window that's not controlled by the application lifecycle. This is primarily used for MultiView WindowViews.
        /// </summary>
        [SuppressMessage("", "NV0109", Justification = "False positive on container.Dispose")]
        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "GenericApp")]
        public IServiceLocator InitSecondaryView(string viewName, Window window)
        {
            // Builds a shell with no splash screen and an empty on-displayed callback. The name is
            // used for the child container; for example, viewName "Editor" gives
            // "MultiView_Editor".
            var shell = GetShell(null, async ct => { });
            var secondaryViewName = "MultiView_" + viewName;
            // The UI scheduler is built from the passed window's dispatcher, and its errors go to
            // HandleException.
            var dispatcher = GetDispatcherScheduler(window.Dispatcher, secondaryViewName);
            // GetContainer builds the core container if this is the first call. It then returns a
            // new child container with view-level services already started.
            var container = GetContainer(shell.NavigationFrame, dispatcher, secondaryViewName);

            container.Register<IDisposable>(Disposable.Create(() => { }));

            // The order matters: services are registered, then started, then the shell is
            // configured. Starting resolves the services that were just registered.
            _perf.Measure("App().RegisterMultiViewServices", () => RegisterMainAppServices(container, shell.NavigationFrame, shell.PopupFrame));
            _perf.Measure("App().StartMultiViewServices", () => StartMainAppServices(container.GetServiceStarter("MainAppServices")));
            // The shell-ready callback for a secondary view does nothing.
            _perf.Measure("App().MultiViewSetupShell", () => ConfigureShell(shell, container, dispatcher, () => { }));

            // The child container is disposed when the window closes. It is also returned, so the
            // caller can resolve this view's services.
            DisplayShell(shell, () => container.Dispose());

            return container;
        }

        /// <summary>
        /// Hook the UnhandledException event, which will be called if any page
        /// does not catch an exception.
        /// </summary>
        private void HookUnhandledException()
        {
            // Marking the exception as handled keeps the app running, so unhandled page exceptions
            // are only logged.
            Application.Current.UnhandledException += (s, e) =>
            {
                this.HandleException(e.Exception);

                e.Handled = true;
            };
        }

        /// <summary>
        /// Handles a given exception.
        /// </summary>
        private void HandleException(Exception exception)
        {
            // Before InitializeLoggers has run, _log is null and the exception is dropped without
            // logging.
            if (_log != null)
                _log.Error("Unhandled exception", exception);
        }

        /// <summary>
        /// Executes the specified action on a dispatcher and register a scheduler for future use.
        /// </summary>
        private IScheduler GetDispatcherScheduler(CoreDispatcher dispatcher, string name)
        {
            // Wraps the dispatcher in a scheduler whose scheduled actions report exceptions to
            // HandleException through AsSafe.
            var testChecker =
                new CoreDispatcherScheduler(dispatcher)
                .AsSafe(exc => HandleException(exc));

            return testChecker;
        }

        private Shell GetShell(SplashScreen splash, ActionAsync onShellDisplayed, bool isResuming = false)
        {
            return new Shell(splash, onShellDisplayed, isResuming);
        }

        /// <summary>
        /// Initializes the visual logger.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="dispatcher">The dispatcher.</param>
        private void InitVisualLogger(Container container, IScheduler dispatcher)
        {
            // Creates a log to display errors on screen. Useful for debugging on device.
            if (velneNex.Umbrella.Services.Diagnostics.Performance.IsEnabled)
            {
                // Runs only when Performance.IsEnabled is true. CheckDiagnosticsHotKeys turns it
                // on when Left Ctrl and both Shift keys are held at startup.
                var visualExceptionCounterLogger = ExceptionCounterLogger.CreateExceptionCounterLogger();

                // Register it as a logger so that LogManager.GetLogger() record the exceptions.
                container.Resolve<ILoggerRepository>().Register(visualExceptionCounterLogger);

                // Open is scheduled on the given dispatcher scheduler rather than called on the
                // current thread.
                dispatcher.Schedule(() => visualExceptionCounterLogger.Open());
            }
        }

        [SuppressMessage("velnenex.Usage", "NV0037:DoNotUseViewModelBaseViewProperty", MessageId = "velneNex.Umbrella.Presentation.Light.ViewModelBase.SetView(velneNex.Umbrella.Presentation.Light.IView)", Justification = "Not applicable here")]
        private IDisposable ConfigureShell(Shell shell, Container container, IScheduler dispatcher, Action onShellReady)
        {
            // The visual logger is set up first, so it is registered before the shell view model
            // exists.
            this.InitVisualLogger(container, dispatcher);

            // The ShellViewModel is created on the generic background scheduler. The result moves
            // to the dispatcher, where BindShell runs. Errors anywhere in the chain go to
            // HandleException. Disposing the returned subscription stops the chain.
            var subscription =
                AsyncValue.DeferredStart(() =>
                        new ShellViewModel(onShellReady) { ServiceLocator = container },
                        _schedulerProvider.GenericBackgroundProcessing()
                    )
                    .ObserveOn(dispatcher)
                    .Do(
                        model => this.BindShell(shell, model, dispatcher)
                    )
                    .Subscribe(
                        _ => { },
                        HandleException);

            // Each call adds another handler to Window.Current. Every visibility change is pushed
            // to the application state service.
            Window.Current.VisibilityChanged += (snd, e) => _applicationStateService.PushApplicationVisibility(e.Visible);

            return subscription;
        }

        [SuppressMessage("velnenex.Usage", "NV0037:DoNotUseViewModelBaseViewProperty", MessageId = "velneNex.Umbrella.Presentation.Light.ViewModelBase.SetView(velneNex.Umbrella.Presentation.Light.IView)", Justification = "Acceptable here")]
        private void BindShell(
            Shell shell,
            ShellViewModel model,
            IScheduler dispatcher)
        {
            // Sets the bounds mode before the view is attached, so layout uses the full core
            // window.
            ApplicationView.GetForCurrentView().SetDesiredBoundsMode(ApplicationViewBoundsMode.UseCoreWindow);

            // The view model gets its view before it becomes the DataContext, so bindings see a
            // model that already has a view.
            model.SetView(new GenericView(shell.NavigationFrame, dispatcher, true));
            shell.DataContext = model;
        }

        private void DisplayShell(Shell shell, Action onClose)
        {
            // Replaces the current window content with the shell.
            Window.Current.Content = shell;

            Window.Current.Closed += (snd, e) =>
            {
                // onClose runs when the window closes. Any exception it throws is swallowed, so a
                // failing dispose cannot stop the window from closing.
                try
                {
                    onClose();
                }
                catch (Exception)
                {
                    // Don't crash when trying to close a window. It simply closes.
                }
            };
        }

        /// <summary>
        /// Initializes the core services and returns the root container.
        /// </summary>
        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "GenericApp")]
        private Container GetCoreContainer()
        {
            // Builds the core container only on the first call. Later calls return the same
            // instance.
            if (_coreContainer == null)
            {
                this.HookUnhandledException();

                // View models follow their view's events (Loaded, ...), which the shell and the pages build on.
                ViewModelBaseConfiguration.RaiseViewEventsDefault = true;

                // The field is assigned before any setup step runs. A step that calls
                // GetCoreContainer again therefore gets this partly built container instead of
                // starting a second build.
                var coreContainer = new Container();
                _coreContainer = coreContainer;

                // The global ServiceLocator always returns the core container, never a child
                // container.
                ServiceLocator.SetLocatorProvider(() => { return coreContainer; });

                // Performance counters come first, so every later step can be timed.
                _perf = this.InitializePerformanceCounterService(coreContainer);
                // Schedulers come before loggers, legacy schedulers and core services, because
                // each of those reads _schedulerProvider.
                _perf.Measure("App().InitializeSchedulers", () => { _schedulerProvider = this.InitializeSchedulers(coreContainer); });
                _perf.Measure("App().RegisterLegacySchedulers", () => { this.RegisterLegacySchedulers(coreContainer); });
                _perf.Measure("App().InitializeLoggers", () => { _log = this.InitializeLoggers(coreContainer); });
                _perf.Measure("App().RegisterCoreServices", () => { this.RegisterCoreServices(coreContainer); });

                // This resolve works only after RegisterCoreServices has registered
                // IApplicationStateService.
                _applicationStateService = coreContainer.GetInstance<IApplicationStateService>();

                // Module initializers run in a fixed order: Client, Support, Business,
                // Presentation, Views. Core services are started after all of them.
                _perf.Measure("App().Client.Module.Core", () => Client.Module.InitializeCore(coreContainer));
                _perf.Measure("App().Support.Module.Core", () => Support.Module.InitializeCore(coreContainer));
                _perf.Measure("App().Business.Module.Core", () => Business.Module.InitializeCore(coreContainer));
                _perf.Measure("App().Presentation.Module.Core", () => Presentation.Module.InitializeCore(coreContainer));
                _perf.Measure("App().Views.Module.Core", () => Views.Module.InitializeCore(coreContainer));
                _perf.Measure("App().StartServices.Core", () => this.StartCoreServices(coreContainer.GetServiceStarter("CoreServices")));
            }

            return _coreContainer;
        }

        /// <summary>
        /// Initializes view services and returns a container that inherits from <see cref="GetCoreContainer"/>.
        /// </summary>
        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "GenericApp")]
        private Container GetContainer(Panel rootPanel, IScheduler dispatcher, string containerName = null)
        {
            var coreContainer = this.GetCoreContainer();

            // The child inherits the core registrations, and view-level registrations are added to
            // it.
            var container = coreContainer.CreateChildContainer(containerName);

            _perf.Measure("App().Views.Module.Converters", () => Views.Module.InitConvertersAndResources(Application.Current.Resources, container, dispatcher));
            _perf.Measure("App().Views.Module.States", () => Views.Module.InitStates(Application.Current.Resources, container, dispatcher));

            // Four named UI schedulers. Normal is CoreDispatcherScheduler.Current. Low, High and
            // Idle wrap Window.Current.Dispatcher at their priorities. Later registrations resolve
            // them by these names.
            container.Register<IScheduler>("DispatcherNormal", CoreDispatcherScheduler.Current);
            container.Register<IScheduler>("DispatcherLow", new CoreDispatcherScheduler(Window.Current.Dispatcher, CoreDispatcherPriority.Low));
            container.Register<IScheduler>("DispatcherHigh", new CoreDispatcherScheduler(Window.Current.Dispatcher, CoreDispatcherPriority.High));
            container.Register<IScheduler>("DispatcherIdle", new IdleCoreDispatcherScheduler(Window.Current.Dispatcher));

            // This child's ISchedulers uses DispatcherNormal for dispatching. The core
            // registration passes no dispatcher and falls back to background processing.
            _perf.Measure("App().RegisterLegacySchedulers", () => this.RegisterLegacySchedulers(container, container.ResolveNamed<IScheduler>("DispatcherNormal")));
            _perf.Measure("App().RegisterCommonServices", () => this.RegisterCommonServices(container, rootPanel));

            // This step and the next use the same Measure name, so both timings are recorded under
            // "App().Presentation.Module".
            _perf.Measure("App().Presentation.Module", () => Solridex.Business.Module.InitializeWithDispatcher(container, container.ResolveNamed<IScheduler>("DispatcherNormal")));
            _perf.Measure("App().Presentation.Module", () => Presentation.Module.Initialize(container));
            // View presentation happens through an adapter over the root panel.
            _perf.Measure("App().Views.Module", () => Views.Module.Initialize(container, new PanelViewPresenterAdapter(rootPanel)));

            // Common services start only after everything above is registered.
            _perf.Measure("App().StartCommonServices", () => this.StartCommonServices(container.GetServiceStarter("CommonServices")));

            return container;
        }

        #region Initialization / Registration

        /// <summary>
        /// Registers the logger repository, then UDP and file loggers that both use the Idle
        /// scheduler. The hotkey check runs after registration, so the file loggers it enables
        /// already exist.
        /// </summary>
        private ILog InitializeLoggers(Container coreContainer)
        {
            var loggerRepository = new DefaultLoggerRepository();
            coreContainer.Register<ILoggerRepository>(loggerRepository);

            loggerRepository.Register(new UdpLogger(_schedulerProvider.Idle(), _schedulerProvider.Idle()));
            loggerRepository.Register(new FileLogger(_schedulerProvider.Idle()));

            CheckDiagnosticsHotKeys(loggerRepository);
            
            var log = LogManager.GetLogger("App.Module");

            // The assembly version is formatted only when info logging is enabled.
            if (log.IsInfoEnabled)
                log.InfoFormat("Initializing Solridex for Windows 8 {0}", typeof(Module).GetTypeInfo().Assembly.GetName().Version);

            return log;
        }

        /// <summary>
        /// Reads the keyboard state at startup. Right Shift with Left Ctrl enables file logging at
        /// Error level. Adding Left Shift also turns on performance diagnostics, the frame-rate
        /// counter and binding tracing.
        /// </summary>
        private static void CheckDiagnosticsHotKeys(ILoggerRepository loggerRepository)
        {
            try
            {
                var rightShiftStatus = Window.Current.CoreWindow.GetKeyState(Windows.System.VirtualKey.RightShift);
                var ctrlStatus = Window.Current.CoreWindow.GetKeyState(Windows.System.VirtualKey.LeftControl);
                var leftShiftStatus = Window.Current.CoreWindow.GetKeyState(Windows.System.VirtualKey.LeftShift);

                if (rightShiftStatus.HasFlag(CoreVirtualKeyStates.Down) && ctrlStatus.HasFlag(CoreVirtualKeyStates.Down))
                {
                    loggerRepository.Loggers.OfType<FileLogger>().ForEach(lr => lr.IsEnabled = true);
                    loggerRepository.Loggers.OfType<FileLogger>().ForEach(lr => lr.LogLevel = LogLevel.Error);

                    // Log levels are refreshed after the file loggers change, so the new level
                    // takes effect.
                    LogManager.RefreshLogLevel();

                    // Left shift key was pressed, enable more diagnostics settings
                    if (leftShiftStatus.HasFlag(CoreVirtualKeyStates.Down))
                    {
                        velneNex.Umbrella.Services.Diagnostics.Performance.IsEnabled = true;
                        Application.Current.DebugSettings.EnableFrameRateCounter = true;
                        Application.Current.DebugSettings.IsBindingTracingEnabled = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// The same instance is set as the global Performance.Service and registered in the
        /// container.
        /// </summary>
        private IPerformanceCountersService InitializePerformanceCounterService(Container coreContainer)
        {
            var service = new PerformanceCountersService();
            velneNex.Umbrella.Services.Diagnostics.Performance.Service = service;
            coreContainer.Register<IPerformanceCountersService>(service);
            return service;
        }

        private IBackgroundSchedulerProvider<SchedulerScope> InitializeSchedulers(Container coreContainer)
        {
            // HandleException receives errors from this scheduler. The last argument is the
            // processor count cast to ushort, for example 8 on an eight-core machine.
            var affinity = new TaskPriorityEventLoopSchedulerBeta(HandleException, null, null,
                (ushort)Environment.ProcessorCount);

            // Each scope is mapped to a byte by casting its enum value. Each scheduler the
            // provider creates is wrapped in CachePropagationScheduler and then AsSafe.
            var schedulerProvider = new BackgroundSchedulerProvider<SchedulerScope>(
                affinity,
                scope => (byte)scope,
                scheduler => new CachePropagationScheduler(scheduler).AsSafe(HandleException));

            coreContainer.Register<IPriorityEventLoopScheduler>(affinity);
            coreContainer.Register<IBackgroundSchedulerProvider<SchedulerScope>>(schedulerProvider);

            // The global Schedulers default uses generic background processing.
            Schedulers.Provider = new DefaultSchedulersProvider(schedulerProvider.GenericBackgroundProcessing());

            return schedulerProvider;
        }

        private void RegisterLegacySchedulers(Container container, IScheduler dispatcher = null)
        {
            // A null dispatcher falls back to generic background processing. The core call passes
            // none; GetContainer passes DispatcherNormal.
            dispatcher = dispatcher ?? _schedulerProvider.GenericBackgroundProcessing();

            // Background lookups ignore their argument and always return generic background
            // processing. Dispatcher lookups always return the dispatcher chosen above.
            var schedulers = new GenericSchedulers(this.HandleException, _ => _schedulerProvider.GenericBackgroundProcessing(), _ => dispatcher);
            container.Register<ISchedulers>(schedulers);
        }

        [SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_coreContainer", Justification = "Field is SafeDisposed()")]
        public void Dispose()
        {
            // Only the core container is released here. Secondary-view containers are disposed
            // when their windows close.
            _coreContainer.SafeDispose();
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506", Justification = "Bootstrapping")]
        [SuppressMessage("velnenex.Usage", "NV2005", Justification = "GenericApp")]
        private void RegisterCoreServices(Container coreContainer)
        {
            coreContainer.Register<ISerializer>("JsonSerializer", c => new JSonSerializer());

            // The factory resolves ISettingProvider, which is registered just below; the lookup
            // happens inside the factory.
            coreContainer.Register<ISettingsService<string>>(
                c => new SettingsService<string>(
                    c.Resolve<ISettingProvider>(),
                    c.Resolve<IBackgroundSchedulerProvider<SchedulerScope>>().GenericBackgroundProcessing()));

            coreContainer.Register<ISettingProvider>(
                c => new ApplicationDataContainerSettingProvider(
                    c.Resolve<IBackgroundSchedulerProvider<SchedulerScope>>().GenericBackgroundProcessing(),
                    c.ResolveNamed<ISerializer>("JsonSerializer"),
                    ApplicationData.Current.LocalSettings));

            coreContainer.Register<IApplicationStateService>(c => new velneNex.Umbrella.WinRT.Utilities.Services.ApplicationState.ApplicationStateService());

            // One scheduler instance serves as both I/O scheduler arguments of CacheService.
            var ioScheduler = ThreadPoolScheduler.Instance.AsSafe(HandleException);

            coreContainer.Register<ICacheService>(
                c => new velneNex.Umbrella.Web.Cache.CacheService(
                    ioScheduler,
                    ioScheduler,
                    _schedulerProvider.Idle(),
                    new GenericSerializer()));

            // A second ICacheService named "MemoryCache". Unnamed resolves still return the
            // CacheService above.
            coreContainer.Register<ICacheService>(
                "MemoryCache",
                c => new velneNex.Umbrella.Web.Cache.WeakReferenceMemoryCache(
                    _schedulerProvider.ServiceRequests(),
                    _schedulerProvider.GenericBackgroundProcessing(),
                    _schedulerProvider.Idle()));

            coreContainer.Register<IResourcesService>(p => new ResourcesService());

            // Stores background transfer queue items as JSON in the local folder, under the name
            // "BackgroundTransfer" with maxCount 3.
            coreContainer.Register<IDataPersister<TransferQueueItem[]>>("BackgroundTransferPersister",
                c => new StorageDataPersister<TransferQueueItem[]>(
                    c.ResolveNamed<ISerializer>("JsonSerializer"),
                    "BackgroundTransfer",
                    async ct => ApplicationData.Current.LocalFolder,
                    maxCount: 3));

            coreContainer.Register<IBackgroundTransferService>(c => new BackgroundTransferService(_schedulerProvider.GenericBackgroundProcessing(), c.ResolveNamed<IDataPersister<TransferQueueItem[]>>("BackgroundTransferPersister")));
        }

        private void RegisterCommonServices(Container container, Panel rootPanel)
        {
            // The status aggregator view model runs on DispatcherLow and receives this container
            // as its service locator.
            container.Register<IStatusAggregator>(c =>
                new StatusAggregatorViewModel(c.ResolveNamed<IScheduler>("DispatcherLow"), c.Resolve<ISchedulers>(), c.Resolve<IPerformanceCountersService>(), enableMessageDisplay: true) { ServiceLocator = container });
        }

        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "IoC Wire-up")]
        [SuppressMessage("Umbrella.Analyzers", "NV2005", Justification = "IoC Wire-up")]
        private void RegisterMainAppServices(Container container, Panel rootPanel, Control popupFrame)
        {
            container.Register<IDataPersister<ZombieActivity>>(c => new StorageDataPersister<ZombieActivity>(
                        c.GetInstance<ISerializer>(),
                        "ShareTombstonning.tmp",
                        maxCount: 3));

            // The unnamed service registered next resolves the "--inner--" service and wraps it.
            container.Register<IShareSourceContractService>("--inner--", c =>
                new PriorityShareSourceContractService(c.ResolveNamed<IScheduler>("DispatcherLow")));

            container.Register<IShareSourceContractService>(c =>

                new ZombieShareSourceContractService(
                    c.ResolveNamed<IShareSourceContractService>("--inner--"),
                    c.GetInstance<IViewActivitiesController>() as ZombieActivitiesController,
                    new JsonReflectionObjectSerializer(),
                    c.GetInstance<IDataPersister<ZombieActivity>>(),
                    c.ResolveNamed<IScheduler>("DispatcherLow"),
                    Schedulers.Default));

            // The Default, Small and Big view states are registered as the service is created.
            container.Register<IApplicationViewStateService>(c => RegisterViewStates(new ApplicationViewStateService(rootPanel, c.ResolveNamed<IScheduler>("DispatcherHigh"))));
            container.Register<IUserInteractionService>(c => new UserInteractionService(rootPanel));
            container.Register<IAsyncMessagingService>(c =>
            {
                var normalDispatcher = c.ResolveNamed<IScheduler>("DispatcherNormal");
                var schedulerProvider = c.Resolve<IBackgroundSchedulerProvider<SchedulerScope>>();

                // One popup manager using LockingOptions.All serves every message view.
                var popupManager =
                    new velneNex.Umbrella.Views.WinRT.Messaging.DisplayStrategies.MetroPopupManager(
                        popupFrame,
                        normalDispatcher,
                        MetroPopupManager.LockingOptions.All);

                // Each message view is shown in a popup with a Color whose A is 128 and whose R, G
                // and B are 0, which is a half-transparent black overlay. Prompt and Show view
                // models are then mapped to their controls.
                return RegisterAsyncMessagingViewModels(
                    new AsyncMessagingService(
                        view =>
                            new PopupDisplayStrategy(
                                popupManager,
                                popupFrame.CreatePopup(view, normalDispatcher, new Windows.UI.Color { A = 128 }),
                                schedulerProvider.GenericBackgroundProcessing()),
                        normalDispatcher,
                        schedulerProvider.GenericBackgroundProcessing())
                    );
            });

            // A named settings service held only in memory, using the FileAndDatabase scheduler.
            // The unnamed ISettingsService keeps persisting to local settings.
            container.Register<ISettingsService<string>>("MemorySettings", c =>
                new SettingsService<string>(
                    new InMemoryStorageSettingProvider(c.Resolve<IBackgroundSchedulerProvider<SchedulerScope>>().FileAndDatabase()),
                    c.Resolve<IBackgroundSchedulerProvider<SchedulerScope>>().FileAndDatabase()));

            RegisterViewDecorationServices(container);
            this.RegisterTilesServices(container);
        }

        private void RegisterTilesServices(Container container)
        {
            container.Register<ITileManager>(c => new velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Managers.WinRTTileManager(c.ResolveNamed<IScheduler>("DispatcherNormal")));

            // The tile service is built, then BuildTiles runs with the container and the
            // background scheduler before the result is returned.
            container.Register<ITileService>(c => new TileService(
                c.Resolve<ITileManager>(),
                _schedulerProvider.GenericBackgroundProcessing(),
                c.ResolveNamed<IScheduler>("DispatcherLow"),
                c.Resolve<IApplicationStateService>())
                .BuildTiles(c, _schedulerProvider.GenericBackgroundProcessing()));

        }

        private static void RegisterViewDecorationServices(Container container)
        {
            container.Register<IAppBarService>(c =>
                new global::velneNex.Umbrella.Views.Services.AppBar.AppBarService());

            // Monitors the IStatusAggregator that RegisterCommonServices registered, on
            // DispatcherNormal.
            container.Register<IStatusAggregatorMonitoringService>(c =>
                new StatusAggregatorMonitoringService(c.Resolve<IStatusAggregator>(), c.ResolveNamed<IScheduler>("DispatcherNormal")));
        }

        private static IAsyncMessagingService RegisterAsyncMessagingViewModels(AsyncMessagingService service)
        {
            // Registrations
            return service
                .Register<PromptViewModel, PromptControl>()
                .Register<ShowViewModel, ShowControl>();
        }

        private static IApplicationViewStateService RegisterViewStates(IApplicationViewStateService service)
        {
            // Default adds no constraint. Small sets MaxWidth to int.MaxValue. Big sets MinWidth
            // to int.MaxValue.
            return
                service.RegisterViewState(
                    "Default",
                    builder =>
                    {
                        return;
                    })
                    .RegisterViewState(
                    "Small",
                    builder => builder.MaxWidth(int.MaxValue))
                    .RegisterViewState(
                    "Big",
                    builder => builder.MinWidth(int.MaxValue));
        }
        #endregion

        #region Services Registration

        private void RegisterShareTargetServices(Container container, Panel rootPanel)
        {

        }

        private void RegisterFilePickerServices(Container container, Panel rootPanel)
        {

        }
        #endregion

        #region Services Start

        private void StartCoreServices(IServiceStarter starter)
        {
        }

        private void StartCommonServices(IServiceStarter starter)
        {
            // The diagnostic listener starts on the app-initialization scheduler.
            starter.Start<IDiagnosticListener>(svc => svc.Init(), _schedulerProvider.AppInitialization());

            // Scheduler.Immediate runs the back-button hookup on the current thread.
            // IBackButtonManager is resolved through the starter's locator.
            starter.Start<IViewActivitiesController>(
                svc => svc.HandleBackButton(starter.ServiceLocator.GetInstance<IBackButtonManager>()),
                Scheduler.Immediate);
        }

        private void StartMainAppServices(IServiceStarter starter)
        {
            // Every main-app service starts on the same app-initialization scheduler.
            var scheduler = _schedulerProvider.AppInitialization();

            starter.Start<ILibraryService>(svc => svc.InitialSync(), scheduler);
            starter.Start<IScreenPropertiesService>(svc => svc.Start(), scheduler);
            starter.Start<IPollingService>(svc => svc.InitializePolling(), scheduler);
            // The same asset URI is passed for both image arguments.
            starter.Start<IRichTextFormatService>((ct, svc) => svc.Initialize(
                ct, "ms-appx:///Assets/store_logo.png", "ms-appx:///Assets/store_logo.png"), scheduler);
            // The start action only returns Disposable.Empty.
            starter.Start<IStatusAggregatorMonitoringService>(svc => Disposable.Empty, scheduler);
        }

        private void StartShareTargetServices(IServiceStarter starter)
        {

        }

        private void StartFilePickerServices(IServiceStarter starter)
        {

        }
        #endregion
    }
}
