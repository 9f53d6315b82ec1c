using System.Diagnostics.CodeAnalysis;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Storage;
using velneNex.Umbrella.Patterns;
using velneNex.Umbrella.Patterns.Sources;
using velneNex.Umbrella.Services.Contract;
using CommonServiceLocator;
using Windows.UI.Xaml;

namespace Solridex
{
    /// <summary>
    /// Provides application-specific behavior to supplement the default 
    /// Application class.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable", Justification = "App lifetime")]
    public sealed partial class App : Application
    {
        private readonly Module _module;
        /// <summary>
        /// The flag is per thread, so each window's UI thread runs LoadResources once.
        /// </summary>
        private readonly ThreadLocalSource<bool> _resourcesLoaded = new ThreadLocalSource<bool>(false);

        public App()
        {
            _module = new Module();
            InitializeComponent();
            Suspending += OnSuspending;

            // The provider always returns null, so any ServiceLocator.Current lookup yields null.
            ServiceLocator.SetLocatorProvider(() => null);
        }

        /// <summary>
        /// Called for every window created. The flag makes later calls on the same thread do
        /// nothing.
        /// </summary>
        private void LoadResources()
        {
            if (!_resourcesLoaded.Value)
            {
                _resourcesLoaded.Value = true;
            }
        }

        /// <summary>
        /// Invoked when the application is launched normally by the end user.  Other entry points
        /// will be used when the application is launched to open a specific file, to display
        /// search results, and so forth.
        /// </summary>
        /// <param name="args">Details about the launch request and process.</param>
        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            base.OnLaunched(args);

            // Launch, search and continuation activations all hand their arguments to the same
            // Module.Init, which receives the kind of activation that started the app.
            _module.Init(args);
        }

        protected override void OnSearchActivated(SearchActivatedEventArgs args)
        {
            base.OnSearchActivated(args);
            _module.Init(args);
        }

        protected override void OnWindowCreated(WindowCreatedEventArgs args)
        {
            base.OnWindowCreated(args);
            LoadResources();
        }

        protected override void OnActivated(IActivatedEventArgs args)
        {
            base.OnActivated(args);

            // Only continuation activations reach Init here. Other activation kinds passing
            // through OnActivated are ignored.
            var continuationEventArgs = args as IContinuationActivatedEventArgs;

            if (continuationEventArgs != null)
            {
                _module.Init(continuationEventArgs);
            }
        }

        /// <summary>
        /// Invoked when application execution is being suspended. Application state is saved
        /// without knowing whether the application will be terminated or resumed with the contents
        /// of memory still intact.
        /// </summary>
        /// <param name="sender">The source of the suspend request.</param>
        /// <param name="e">Details about the suspend request.</param>
        private void OnSuspending(object sender, SuspendingEventArgs e)
        {
            // Takes a deferral and completes it at once, so suspension goes ahead with no state
            // saved.
            e.SuspendingOperation.GetDeferral().Complete();
        }
    }
}
