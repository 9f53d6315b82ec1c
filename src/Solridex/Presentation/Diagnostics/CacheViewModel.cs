/*
 * Provides diagnostic commands that clear the cache service, scavenge it, and time a scavenge
 * after adding entries, reporting elapsed times through Message. The constructor names the view
 * model "cache" and publishes each command as a dynamic property. Each getter asks CommandProvider
 * for an async command keyed by its own name, and failures go to the log through the command's
 * Error handler. Observable cache operations are awaited by converting them to tasks that take the
 * command's cancellation token.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Client.Commands;
using velneNex.Umbrella.Presentation.Light;
using velneNex.Umbrella.Presentation.Light.Extensions;
using velneNex.Umbrella.Presentation.Light.Extensions.DynamicProperties;
using velneNex.Umbrella.Extensions;
using Solridex.Business;
using System;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;

namespace Solridex.Presentation.Diagnostics
{
    public class CacheViewModel : ViewModelBase
    {
        public CacheViewModel()
        {
            Build(b => b
                .Name("cache")
                .Properties(dp => dp
                    .Attach("ClearCache", () => ClearCache)
                    .Attach("ScavengeCache", () => ScavengeCache)
                    .Attach("TestPerformance", () => TestPerformance)
                )
            );
        }

        /// <summary>
        /// Status text for the view, written by both scavenge commands with the time their run
        /// took.
        /// </summary>
        public string Message
        {
            get { return GetValue<string>(); }
            set { SetValue(nameof(Message), value); }
        }

        [SuppressMessage("velnenex.Usage", "NV0048:AsyncMethodsMustAcceptCancellationToken", Justification = "Non production code")]
        private ICommand ClearCache
        {
            get
            {
                return this.CommandProvider().GetAsync<Unit>(nameof(ClearCache), b => b
                    .Execute(async (_, ct) =>
                    {
                        // ToTask(ct) turns the clear observable into an awaitable task, and its
                        // Unit result becomes the command result.
                        return await this.Services().CacheService.ClearAsync().ToTask(ct);
                    })
                    .Error(e => this.Log().Error("Failed to execute command", e))
                );
            }
        }

        [SuppressMessage("velnenex.Usage", "NV0048:AsyncMethodsMustAcceptCancellationToken", Justification = "Non production code")]
        private ICommand ScavengeCache
        {
            get
            {
                return this.CommandProvider().GetAsync<Unit>(nameof(ScavengeCache), b => b
                    .Execute(async (_, ct) =>
                    {
                        // The stopwatch starts in DoOnSubscribe rather than here, so timing covers
                        // only the scavenge from subscription onward. Do then writes the elapsed
                        // time for each value the scavenge emits: for example, a single emission
                        // after 1.2 seconds sets the message to "Done scavenging in
                        // 00:00:01.2000000".
                        Stopwatch watch = null;
                        return await this.Services().CacheService
                            .Scavenge()
                            .DoOnSubscribe(() => watch = Stopwatch.StartNew())
                                .Do(unit2 => Message = "Done scavenging in {0}".InvariantCultureFormat(watch.Elapsed))
                            .ToTask(ct);
                    })
                    .Error(e => this.Log().Error("Failed to execute command", e))
                );
            }
        }

        [SuppressMessage("velnenex.Usage", "NV0048:AsyncMethodsMustAcceptCancellationToken", Justification = "Non production code")]
        [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Diagnostics class, not production code.")]
        private ICommand TestPerformance
        {
            get
            {
                return this.CommandProvider().GetAsync<Unit>(nameof(TestPerformance), b => b
                    .Execute(async (_, ct) =>
                    {

                        // Benchmark the full scavenge(prepare) + scavenge
                        var watch = Stopwatch.StartNew();

                        // The stopwatch is already running at this point, so the reported time
                        // includes adding the 100 entries as well as the scavenge that follows.
                        await AddItems(ct, 100);

                        await this.Services().CacheService
                            .Scavenge()
                            .ToTask(ct);

                        // Unlike ScavengeCache, the message is set once after the awaited scavenge
                        // completes, not once for each emitted value.
                        Message = "Done scavenging in {0}".InvariantCultureFormat(watch.Elapsed);
                    })
                    .Error(e => this.Log().Error("Failed to execute command", e))
                );
            }
        }

        [SuppressMessage("velnenex.Usage", "NV0023", Justification = "False-positive, to remove")]
        private async Task AddItems(CancellationToken ct, int Entries)
        {
        }
    }
}
