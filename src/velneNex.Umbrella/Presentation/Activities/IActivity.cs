/*
 * Describes an activity only by its name and the prerequisites listed for it, with no behavior.
 */
using System.Collections.Generic;
using CommonServiceLocator;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;

namespace velneNex.Umbrella.Presentation.Activities
{
	public interface IActivity
	{
		string Name { get; }

		IEnumerable<IActivityPrerequisite> Prerequisites { get; }
	}
}
