/*
 * View model for the shell that, through Build, runs OnLoaded when the view loads and exposes the
 * private PerformanceCountersCommand under that name so bindings can reach it. The optional
 * constructor callback runs only on a first load.
 */
using System;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using velneNex.Umbrella;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Light;
using Solridex.Presentation.Activities;

namespace Solridex.Presentation.Shell
{
    public class ShellViewModel : ViewModelBase
    {
        private readonly Action _onShellReady;

        public ShellViewModel(Action onShellReady = null)
        {
            _onShellReady = onShellReady;

            this.Build(b =>
                b.Loaded(OnLoaded)
                    .Properties(pb => pb
                        .Attach("PerformanceCountersCommand", () => PerformanceCountersCommand)));
        }

        private async Task OnLoaded(CancellationToken arg, bool firstLoad)
        {
            // The callback may be null, in which case nothing runs; later loads arrive with
            // firstLoad false and skip it.
            if (firstLoad && _onShellReady != null)
            {
                firstLoad = false;
                _onShellReady();
            }
        }

        private ICommand PerformanceCountersCommand
        {
            get
            {
                // The command is taken from the command provider by name on each get; running it
                // shows the diagnostics activity, and an exception it raises goes to the error
                // handler, which logs it.
                return this.CommandProvider()
                    .GetAsync<System.Reactive.Unit>("PerformanceCountersCommand", b => b
                        .Execute(async ct =>
                        {
                            await this.Activities().ShowDiagnostics(ct);
                        })
                        .Error(e =>
                        {
                            this.Log().Error("Failed to execute command", e);
                        }));
            }
        }

        public override void Dispose(bool disposing)
        {
            // Adds no cleanup of its own; disposal is left to the base class.
            base.Dispose(disposing);
        }

    }
}
