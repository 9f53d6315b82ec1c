/*
 * Starts an activity asynchronously with optional key-value parameters and returns its
 * ActivityInstance.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.Activities
{
	public interface IActivityLauncher
	{
		Task<ActivityInstance> Start(CancellationToken ct, IActivity activity, IEnumerable<KeyValuePair<string, object>> parameters = null);
	}
}
