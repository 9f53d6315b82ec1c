using System.Linq;
using System.Threading.Tasks;
using System.Threading;

namespace velneNex.Umbrella.Views.Activities.Plugins
{
    using velneNex.Umbrella.Extensions;
    using Umbrella.Extensions;
    using Umbrella.Presentation.Activities.ViewActivities;

    /// <summary>
    /// Ensures that an activity that is already in the view is torn down if it is re-navigated to.
    /// This plugin can be used to avoid duplicate instances of the same view in the back-stack.
    /// </summary>
    public sealed class EnforceTop : ControllerPluginBase
    {
        private readonly bool _keepHomeActivity;

        /// <summary>
        /// Creates an instance of the plugin.
        /// </summary>
        /// <param name="keepHomeActivity">Instructs the plugin not to remove the 'home' activity.</param>
        public EnforceTop(bool keepHomeActivity = true)
        {
            _keepHomeActivity = keepHomeActivity;
        }

        /// <inheritdoc />
        protected override async Task<IViewUpdate> OnUpdating(CancellationToken ct, IViewUpdate request, IViewActivityStack stack)
        {
            // The null-conditional yields null for a request without an instance, and comparing
            // with true treats that as not top.
            if (request.Instance?.Activity.IsTop() == true)
            {
                // if request.Instance is at top of the navigation stack, we remove all other activities from the stack.

                var result = stack
                    .Stack
                    .Except(new[] { request.Instance })
                    .Except(request.ToRemove)
                    .Distinct()
                    .ToArray();

                // The flag is true by default, so home stays unless the caller opts out; removing
                // it would let back navigation leave the view empty.
                if (_keepHomeActivity)
                {
                    result = result
                        .Where(activity => !activity.Activity.IsHome())
                        .ToArray();
                }



                // The request's own removals are appended again because they were excluded above,
                // and Distinct keeps each activity listed once.
                return request.WithToRemove(result
                        .Concat(request.ToRemove)
                        .Distinct()
                        .ToArray());
            }

            return request;
        }
    }
}
