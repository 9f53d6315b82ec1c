using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Views.Activities
{
	/// <summary>
	/// Outcome of the launch of an activity in a group instance: the instance that runs it (null
	/// when no instance of the group took it), the activities linked to it that are now outdated,
	/// and the instances removed by the launch.
	/// </summary>
	internal sealed class ActivityLaunchResult
	{
		/// <summary>
		/// Shared result of a launch aborted by a prerequisite; compare against it by reference.
		/// </summary>
		public static ActivityLaunchResult Aborted { get; } = new ActivityLaunchResult(null, null, null);

		public ActivityLaunchResult(ViewActivityInstance instance, IViewActivity[] outdatedActivities, ViewActivityInstance[] removedInstances)
		{
			Instance = instance;
			OutdatedActivities = outdatedActivities ?? new IViewActivity[0];
			RemovedInstances = removedInstances ?? new ViewActivityInstance[0];
		}

		public ViewActivityInstance Instance { get; }

		public IViewActivity[] OutdatedActivities { get; }

		public ViewActivityInstance[] RemovedInstances { get; }
	}
}
