using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Views.Activities.Plugins
{
    using velneNex.Umbrella.Extensions;
    using Umbrella.Concurrency;
    using Umbrella.Extensions;
    using Umbrella.Presentation.Activities.ViewActivities;

    /// <summary>
    /// Ensure that if a group is not part of the navigation manager stack anymore it is shutted down.
    /// </summary>
    /// <remarks>
    /// This plugin should be used only for advanced navigation through groups.
    /// Clashing groups don't need this plugin as it is intrinsically done by the core runtime.
    /// </remarks>
    public sealed class StopGroupsRemovedFromView : ControllerPluginBase
    {
        private readonly IScheduler _stopScheduler;
        private const int _retryCount = 10;
        private readonly static TimeSpan _retryDelay = TimeSpan.FromSeconds(1);

        /// <summary>
        /// Will use the Schedulers.Default Scheduler for stopping the ViewModels
        /// </summary>
        public StopGroupsRemovedFromView() : this(Schedulers.Default)
        {
        }

        /// <summary>
        /// Will use the provided IScheduler for stoping the ViewModels
        /// </summary>
        /// <param name="stopScheduler">The scheduler on which the removed groups are stopped.</param>
        public StopGroupsRemovedFromView(IScheduler stopScheduler)
        {
            _stopScheduler = stopScheduler;
        }

        /// <inheritdoc />
        protected override IDisposable OnAttached()
        {
            // Each stack is paired with the previous one, so every emission carries only the
            // groups that left since the last change.
            return Controller
                .GetAndObserveStack()
                .SelectWithPreviousValue(GetRemovedContexts)
                .Trim()
                .SelectManyDisposePrevious(async (removed, ct) => await StopRemovedContexts(removed, ct), _stopScheduler)
                .Retry(_retryCount, _retryDelay, Schedulers.Default)
                .Subscribe(
                    _ => { },
                    e =>
                    {
                        this.Log().Fatal("Subscription failed", e);
                    });
        }

        /// <summary>
        /// The first emission has no previous stack, so everything counts as present before and
        /// nothing is reported removed.
        /// </summary>
        private static IEnumerable<IViewActivitiesGroupInstance> GetRemovedContexts(IViewActivityStack previousStack,
            IViewActivityStack newStack)
        {
            var left = (previousStack?.GlobalStack.Select(activity => activity.Context) ??
                        Enumerable.Empty<IViewActivitiesGroupInstance>());
            var right = newStack.GlobalStack.Select(activity => activity.Context);

            // Except compares whole groups, so a group still holding any activity in the new
            // global stack is kept, and duplicates collapse to one.
            return left.Except(right);
        }

        private async Task StopRemovedContexts(IEnumerable<IViewActivitiesGroupInstance> removed, CancellationToken ct)
        {
            // Groups are stopped concurrently, and one failure is logged without aborting the
            // others or the subscription.
            await Task.WhenAll(removed.Select(async group =>
                {
                    try
                    {
                        // The token comes from SelectManyDisposePrevious and is expected to cancel
                        // when a newer removal batch arrives.
                        await Controller.Stop(ct, group, true);
                    }
                    catch (Exception e)
                    {
                        this.Log().Error("Failed to stop a group which was removed from view. The View and the ViewModel may leak.",
                            e);
                    }
                }));
        }
    }
}
