/*
 * Shows performance counter reports from the Performance service, with a switch bound to the
 * service's enabled flag and Reset and Refresh commands. On load the switch is read from the
 * service and a first report is generated. Both commands run their work on the default scheduler
 * and stop waiting when cancelled.
 */
using velneNex.Umbrella.Presentation.Light;
using System;
using System.Threading.Tasks;
using System.Reactive;
using System.Reactive.Threading.Tasks;
using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;
using System.Threading;

namespace Solridex.Presentation.Content.Diagnostics
{
    public class PerformanceViewModel : ViewModelBase
    {
        public PerformanceViewModel()
        {
            Build(builder => builder
                .Name("performance")
                .Loaded(OnLoaded)
                .Properties(pb => pb
                    .AttachUserCommand("Reset", ct => Reset(ct))
                    .AttachUserCommand("Refresh", ct => Refresh(ct))
                )
            );
        }

        /// <summary>
        /// The events.
        /// </summary>
        /// <value>
        /// The events.
        /// </value>
        public velneNex.Umbrella.Services.Contract.Diagnostics.CounterReport[] Events
        {
            get { return GetValue<velneNex.Umbrella.Services.Contract.Diagnostics.CounterReport[]>(); }
            set { SetValue(nameof(Events), value); }
        }

        public bool IsEnabled
        {
            get { return GetValue<bool>(); }
            set
            {
                // Every set writes through to the service, including the one in OnLoaded, which
                // writes back the value just read.
                SetValue(nameof(IsEnabled), value);
                this.Services().Performance.IsEnabled = value;
            }
        }

        private async Task OnLoaded(CancellationToken arg)
        {
            IsEnabled = this.Services().Performance.IsEnabled;
            InnerRefresh();
        }

        private async Task Reset(CancellationToken ct)
        {
            // Resetting does not regenerate Events, so the shown report stays stale until Refresh
            // runs.
            await AsyncValue.DeferredStart(() => this.Services().Performance.Reset(), Schedulers.Default).ToTask(ct);
        }

        private async Task Refresh(CancellationToken ct)
        {
            // InnerRefresh runs on the default scheduler, so Events is assigned off the calling
            // thread.
            await AsyncValue.DeferredStart(InnerRefresh, Schedulers.Default).ToTask(ct);
        }

        private void InnerRefresh()
        {
            Events = this.Services().Performance.GenerateReport();
        }
    }
}
