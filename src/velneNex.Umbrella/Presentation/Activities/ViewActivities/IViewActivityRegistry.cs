/*
 * Finds view activity infos by name and gives the home activity.
 */
namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public interface IViewActivityRegistry
	{
		ViewActivityInfos FindActivity(string name);

		ViewActivityInfos GetHomeActivity();
	}
}
