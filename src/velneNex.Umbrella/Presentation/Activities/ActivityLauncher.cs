/*
 * Runs an activity's prerequisites in sequence against one shared launching context, then builds
 * the activity instance from the conditions added to that context; the first prerequisite
 * returning Aborted ends the launch with the shared aborted instance.
 */
using CommonServiceLocator;
using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.Activities
{
	public class ActivityLauncher : IActivityLauncher
	{
		private readonly IServiceLocator _serviceLocator;
		private readonly IScheduler _activityExecutionScheduler;
		public ActivityLauncher(IServiceLocator serviceLocator, IScheduler activityExecutionScheduler)
		{
			_serviceLocator = serviceLocator;
			_activityExecutionScheduler = activityExecutionScheduler;
		}
		public async Task<ActivityInstance> Start(CancellationToken ct, IActivity activity, IEnumerable<KeyValuePair<string, object>> parameters = null)
		{
			var context = new ActivityLaunchingContext(this, _serviceLocator, activity, parameters);

			foreach (var prerequisite in activity.Prerequisites)
			{
				// Each prerequisite is awaited before the next starts, so later ones see what
				// earlier ones put in the context.
				if (await prerequisite.Invoke(ct, context) == PrerequisiteResult.Aborted)
				{
					return ActivityInstance.Aborted;
				}
			}

			return context.Complete(_activityExecutionScheduler);
		}
	}
}
