namespace velneNex.Umbrella.Views.Activities
{
	using velneNex.Umbrella.Presentation.Activities.ViewActivities;
	using System.Diagnostics.Contracts;

	/// <summary>
	/// Represents a view update request after a start operation from <see cref="IViewActivitiesController"/>.
	/// </summary>
	public interface IViewUpdate
	{
		/// <summary>
		/// Gets the main activity instance (the returned instance of the <see cref="IViewUpdateRequest.ActivityToStartOrResume"/>).
		/// </summary>
		IViewActivityInstance Instance { get; }

		/// <summary>
		/// Gets additional activities (eg. <see cref="ViewActivityAttribute.Additionals"/>).
		/// </summary>
		IViewActivity[] Additionals { get; }

		/// <summary>
		/// Gets all activities that should be removed from <see cref="ILayouted.InitiatorStack"/> and from the <see cref="ILayout"/>.
		/// </summary>
		IViewActivityInstance[] ToRemove { get; }
	}
}
