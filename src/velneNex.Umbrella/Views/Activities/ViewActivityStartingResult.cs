namespace velneNex.Umbrella.Views.Activities
{
	/// <summary>
	/// Utility to indicate the pre-polluting necessary to start an activity.
	/// </summary>
	internal enum ViewActivityStartingResult
	{
		/// <summary>
		/// Indicates that <see cref="IViewActivitiesController.Start"/> could start the activity now.
		/// </summary>
		Started,

		/// <summary>
		/// Indicates that an activity with the same type is currently running with different parameters.
		/// </summary>
		AlreadyRunningWithDifferentParameters,

		/// <summary>
		/// Indicates that an activity with the same type is currently running with same parameters.
		/// </summary>
		AlreadyRunningWithSameParameters,

		/// <summary>
		/// Indicates that the activity was aborted.
		/// </summary>
		Aborted,

		/// <summary>
		/// Indicates that the instance was created by this start request (it had never been started before).
		/// </summary>
		Created,
	}
}
