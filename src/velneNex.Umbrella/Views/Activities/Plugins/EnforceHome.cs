using System.Threading;
using System.Linq;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Views.Activities.Plugins
{
    using Umbrella.Extensions;
    using Umbrella.Presentation.Activities.ViewActivities;

    /// <summary>
    /// Ensures that the view navigates at least to the 'Home' activity. If the view is currently empty,
    /// the 'Home' activity will automatically be started.
    /// This plugin is especially usefull to force back navigation to terminate at Home, but it can also
    /// help create more complex navigation paths.
    /// </summary>
    public sealed class EnforceHome : ControllerPluginBase
    {
        /// <inheritdoc />
        protected override async Task<IViewUpdate> OnUpdating(CancellationToken ct, IViewUpdate request, IViewActivityStack stack)
        {
            // Only a request that opens nothing can empty the view, so a request with an instance
            // passes through even when it removes everything.
            if (request.Instance == null && stack.Stack.Except(request.ToRemove).None())
            {
                // If no activity is opened and there are no activities left after the removal,
                // we start the 'home' activity so that the view is not left empty.
                var activity = this.Controller.ActivityRegistry.GetHomeActivity();
                // The home start is built first and the original request is merged into it, so the
                // original removals still apply.
                var update = await this.Context.Start(ct, activity.Activity);
                return update.Merge(request);
            }

            return request;
        }
    }
}
