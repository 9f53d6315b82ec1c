/*
 * Registry contract that looks up an activity by its name.
 */
using System.Runtime.InteropServices.WindowsRuntime;

namespace velneNex.Umbrella.Presentation.Activities
{
	public interface IActivityRegistry
	{
		IActivity FindActivity(string name);
	}
}
