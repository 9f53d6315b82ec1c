using System.Collections.Generic;
using Microsoft.Practices.ServiceLocation;
using velneNex.Umbrella.Presentation.Activities.Prerequisites;

namespace velneNex.Umbrella.Presentation.Activities
{
	public interface IActivity
	{
		string Name { get; }

		IEnumerable<IActivityPrerequisite> Prerequisites { get; }
	}
}
