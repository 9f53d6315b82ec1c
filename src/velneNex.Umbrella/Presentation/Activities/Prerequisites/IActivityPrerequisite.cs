/*
 * A named prerequisite, invoked asynchronously with an activity launching context, that yields a
 * PrerequisiteResult.
 */
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.Activities.Prerequisites
{
	public interface IActivityPrerequisite
	{
		string Name { get; }

		Task<PrerequisiteResult> Invoke(CancellationToken ct, ActivityLaunchingContext context);
	}
}
