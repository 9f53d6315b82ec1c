/*
 * Configures a named activity's conditions, prerequisites and post-build actions, then builds the
 * activity.
 */
using System;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;

namespace velneNex.Umbrella.Presentation.Activities.Building
{
	public interface IActivityBuilder
	{
		string Name { get; set; }

		IConditionProvider Conditions { get; }

		void AddPrerequisite(IActivityPrerequisite prerequisite);

		void AppendBuild(Action<IActivity> action);

		IActivity Build();
	}
}
