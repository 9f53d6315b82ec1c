/*
 * Minimal contract for a group of activities that exposes only its name.
 */
namespace velneNex.Umbrella.Presentation.Activities
{
	public interface IActivitiesGroup
	{
		string Name { get; }
	}
}
