using System;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Patterns.IoC;
using Solridex.Views;
using Windows.ApplicationModel.Activation;
using Windows.UI.Xaml;

namespace Solridex
{
    public partial class Module
    {
        /// <summary>
        /// Starts the main window of the app: builds its shell and its container, registers and
        /// starts the main-app services, binds and shows the shell; once the shell is shown, runs
        /// <paramref name="onShellShown"/> with the container (it shows the first screen) and then
        /// pushes the activation state. An activation of an app that already runs keeps its window
        /// and container, and only runs these two steps.
        /// </summary>
        private void InitMainApp(IActivatedEventArgs args, Func<CancellationToken, IServiceLocator, Task> onShellShown, Action pushActivationState)
        {
            if (_mainAppContainer != null)
            {
                var running = _mainAppContainer;
                Window.Current.Activate();
                var _ = RunOnShellShown(CancellationToken.None, running, onShellShown, pushActivationState);
                return;
            }

            var isResuming =
                (args.PreviousExecutionState == ApplicationExecutionState.Running) ||
                (args.PreviousExecutionState == ApplicationExecutionState.Suspended);

            Container container = null;
            var shellShown = 0;

            // The shell tells when it is first shown, and the shell view model when it is first
            // loaded: whichever comes first runs the activation, once.
            ActionAsync onShellDisplayed = ct =>
                container != null && Interlocked.Exchange(ref shellShown, 1) == 0
                    ? RunOnShellShown(ct, container, onShellShown, pushActivationState)
                    : Task.CompletedTask;

            var shell = GetShell(args.SplashScreen, onShellDisplayed, isResuming);
            var dispatcher = GetDispatcherScheduler(Window.Current.Dispatcher, "MainApp");

            container = GetContainer(shell.NavigationFrame, dispatcher);
            _mainAppContainer = container;

            _perf.Measure("App().RegisterMainAppServices", () => RegisterMainAppServices(container, shell.NavigationFrame, shell.PopupFrame));
            _perf.Measure("App().StartMainAppServices", () => StartMainAppServices(container.GetServiceStarter("MainAppServices")));
            _perf.Measure("App().SetupShell", () => ConfigureShell(shell, container, dispatcher, () => { var _ = onShellDisplayed(CancellationToken.None); }));

            DisplayShell(shell, () =>
            {
                _mainAppContainer = null;
                container.Dispose();
            });

            Window.Current.Activate();
        }

        /// <summary>
        /// Runs the activation's own part, then pushes its state; a failure of either is handled
        /// as an unhandled exception, so the window stays up.
        /// </summary>
        private async Task RunOnShellShown(CancellationToken ct, IServiceLocator locator, Func<CancellationToken, IServiceLocator, Task> onShellShown, Action pushActivationState)
        {
            try
            {
                await onShellShown(ct, locator);
            }
            catch (Exception e)
            {
                HandleException(e);
            }

            try
            {
                pushActivationState();
            }
            catch (Exception e)
            {
                HandleException(e);
            }
        }
    }
}
