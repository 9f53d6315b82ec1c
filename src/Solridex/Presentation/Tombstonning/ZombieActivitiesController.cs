/*
 * Wraps another view activities controller and forwards every call to it. It also records the
 * request used to start each activity, so FindRequest can later return that request for the
 * instance. Requests are attached per instance in a WeakAttachedDictionary under the key
 * "request".
 */
using System;
using System.Threading.Tasks;
using System.Reactive.Linq;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using System.Threading;
using velneNex.Umbrella.Presentation.Activities;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Extensions;

namespace Solridex.Presentation.Tombstonning
{
	public class ZombieActivitiesController : IViewActivitiesController
	{
		private readonly IViewActivitiesController _inner;
		private readonly WeakAttachedDictionary<IViewActivityInstance, string> _attachedProperties = new WeakAttachedDictionary<IViewActivityInstance, string>();

		public ZombieActivitiesController(IViewActivitiesController inner)
		{
			_inner = inner;
		}

		public ViewActivityRequest FindRequest(IViewActivityInstance instance)
		{
			// Yields null for an instance not started through this wrapper, or started with an
			// empty Id.
			return _attachedProperties.GetValue<ViewActivityRequest>(instance, "request", () => null);
		}

		public async Task<IViewActivityInstance> Start(CancellationToken ct, ViewActivityRequest request)
		{
			IViewActivityInstance instance = await _inner.Start(ct, request);

			// An instance whose Id is Guid.Empty gets no request recorded, so FindRequest returns
			// null for it.
			if (instance.Id != Guid.Empty)
			{
				_attachedProperties.SetValue(instance, "request", request);
			}

			return instance;
		}

		#region Proxy

		public Task RestorePrevious(CancellationToken ct, int? windowId = null)
		{
			return _inner.RestorePrevious(ct, windowId);
		}

		public IObservable<IViewActivityStack> GetAndObserveStack(int throttling = 200)
		{
			return _inner.GetAndObserveStack(throttling);
		}

		public IViewActivityRegistry ActivityRegistry { get { return _inner.ActivityRegistry; } }

		#endregion
	}
}
