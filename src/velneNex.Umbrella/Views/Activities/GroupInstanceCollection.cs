/*
 * Routes activity launches for one group to its group instances and creates or destroys instances
 * as needed. Launch takes a per-activity async lock, then LaunchCore walks the unfinished
 * instances one at a time; the enumerator creates and registers a new instance only when all
 * unfinished ones have been tried. For a group with Single multiplicity, a successful launch
 * leaves that instance as the only one and destroys the rest. Clean destroys instances that report
 * themselves destroyable and are not in the given alive set. All changes to the instance list
 * happen under a lock on the list.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Threading;

namespace velneNex.Umbrella.Views.Activities
{
	internal class GroupInstanceCollection
	{
		/// <summary>
		/// Launches that share an activity name, compared case-insensitively, wait for each other;
		/// launches with different names can overlap.
		/// </summary>
		private readonly ConcurrentDictionary<string, AsyncLock> _launchLocks = new ConcurrentDictionary<string, AsyncLock>(StringComparer.OrdinalIgnoreCase);
		private readonly IViewActivitiesGroup _group;
		private readonly List<ViewActivitiesGroupInstance> _instances = new List<ViewActivitiesGroupInstance>();
		private readonly Func<ViewActivitiesGroupInstance> _factory;

		public GroupInstanceCollection(IViewActivitiesGroup group, Func<IViewActivitiesGroup, ViewActivitiesGroupInstance> factory)
		{
			_group = group;
			_factory = factory.Curry(group);
		}

		public bool HasInstances => _instances.Count != 0;

		public async Task<ActivityLaunchResult> Launch(CancellationToken ct, ViewActivityInfos infos, ViewActivityRequest request)
		{
			var launchResult = await LaunchCore(ct, infos, request);
			var launchedInstance = launchResult.Item1;
			var result = launchResult.Item2;

			// The launched instance becomes the only entry; the others are destroyed after the
			// lock is released, with no cancellation, so the caller's token cannot leave them half
			// destroyed.
			if (result != ActivityLaunchResult.Aborted && _group.Multiplicity == GroupMultiplicity.Single)
			{
				ViewActivitiesGroupInstance[] destroyingInstances;
				lock (_instances)
				{
					destroyingInstances = _instances.Except(new[] { launchedInstance }).ToArray();
					_instances.Clear();
					_instances.Add(launchedInstance);
				}
				await Task.WhenAll(
					destroyingInstances.Select(g => g.Destroy(CancellationToken.None))
				);
			}

			return result;
		}

		private async Task<Tuple<ViewActivitiesGroupInstance, ActivityLaunchResult>> LaunchCore(CancellationToken ct, ViewActivityInfos infos, ViewActivityRequest request)
		{
			// The wait for the per-name lock can be cancelled through ct.
			using(await _launchLocks.GetOrAdd(infos.Activity.Name, _ => new AsyncLock()).LockAsync(ct))
			{
				foreach (var instance in EnumerateInstancesOrCreate())
				{
					var result = await instance.TryLaunch(ct, infos, request);
					// An instance that neither aborts nor returns an instance has declined, so the
					// next candidate is tried.
					if (result == ActivityLaunchResult.Aborted || result?.Instance != null)
					{
						return Tuple.Create(instance, result);
					}
				}

				// At least, a new instance of the group should have been created, and should have launch the activity
				throw new InvalidOperationException("New group should always be able to start an activity");
			}
		}

		private IEnumerable<ViewActivitiesGroupInstance> EnumerateInstancesOrCreate()
		{
			var canContinue = true;
			// Instances already offered are excluded so the loop moves on; with A and B unfinished
			// and both declining, the third pass creates C.
			var visitedNocreate = new List<ViewActivitiesGroupInstance>();
			while(canContinue)
			{
				ViewActivitiesGroupInstance instance;
				lock (_instances)
				{
					instance = _instances
						.Where(g => !g.Completion.IsFinished)
						.Except(visitedNocreate)
						.FirstOrDefault();

					// Nothing available => we create a new one!
					if (instance == null)
					{
						// A created instance ends the sequence, so one launch adds at most one
						// instance.
						canContinue = false;
						instance = _factory();
						_instances.Add(instance);
					}
					else
					{
						visitedNocreate.Add(instance);
					}
				}
				
				// The instance is yielded after the lock is released, so the caller's awaited
				// TryLaunch runs without holding the list lock.
				yield return instance;
			}
		}

		public async Task Clean(CancellationToken ct, IEnumerable<ViewActivitiesGroupInstance> aliveGroups)
		{
			// An empty list skips taking the lock and destroying anything.
			if (_instances.Count > 0)
			{
				ViewActivitiesGroupInstance[] destroyableInstances;

				lock (_instances)
				{
					destroyableInstances = _instances
						.Where(group => group.IsDestroyable)
						.Except(aliveGroups.Safe())
						.ToArray();

					destroyableInstances.ForEach(i => _instances.Remove(i));
				}
				
				// Removed instances are destroyed in parallel outside the lock, without
				// cancellation.
				await Task.WhenAll(destroyableInstances.Select(g => g.Destroy(CancellationToken.None)));
			}
		}
	}
}
