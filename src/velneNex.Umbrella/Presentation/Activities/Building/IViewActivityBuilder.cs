/*
 * An activity builder that can also declare other view activities as dependencies.
 */
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Presentation.Activities.Building
{
	public interface IViewActivityBuilder : IActivityBuilder
	{
		void AddDependency(IViewActivity dependency);
	}
}
