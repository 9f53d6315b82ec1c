/*
 * An activity prerequisite that also exposes a Type.
 */
using System;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	public interface IActivityParameterPrerequisite : IActivityPrerequisite
	{
		Type Type { get; }
	}
}
