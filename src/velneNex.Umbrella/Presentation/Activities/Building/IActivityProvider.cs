/*
 * Gets view activities and view activity groups by name, taking a builder factory to create them.
 */
using System;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Presentation.Activities.Building
{
	public interface IActivityProvider
	{
		IViewActivity GetOrCreateView(string name, Func<IViewActivityBuilder> factory);

		IViewActivitiesGroup GetOrCreateViewGroup(string name, Func<IActivitiesGroupBuilder> factory);
	}
}
