/*
 * Starts view activities from requests, restores the previous one (optionally for one window), and
 * streams the activity stack, with throttling defaulting to 200.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	public interface IViewActivitiesController
	{
		IViewActivityRegistry ActivityRegistry { get; }

		Task<IViewActivityInstance> Start(CancellationToken ct, ViewActivityRequest request);

		Task RestorePrevious(CancellationToken ct, int? windowId = null);

		IObservable<IViewActivityStack> GetAndObserveStack(int throttling = 200);
	}
}
