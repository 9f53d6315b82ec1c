namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	/// <summary>
	/// A prerequisite that is a condition: besides being checked when the activity is launched,
	/// it may keep being validated while the activity runs (see <see cref="IConditionValidator"/>).
	/// </summary>
	public interface IActivityConditionPrerequisite : IActivityPrerequisite
	{
	}
}
