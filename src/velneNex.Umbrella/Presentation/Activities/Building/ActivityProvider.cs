/*
 * Caches built activities and activity groups by name, ignoring case, so each name is built once
 * and every later call gets the same instance back. On a miss, the factory's builder is given the
 * name before Build runs.
 */
using System;
using System.Collections.Concurrent;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Presentation.Activities.Building
{
	public class ActivityProvider : IActivityProvider
	{
		/// <summary>
		/// Keys compare ordinally and ignore case, so "Home" and "home" resolve to one activity.
		/// </summary>
		private readonly ConcurrentDictionary<string, IActivity> _activities = new ConcurrentDictionary<string, IActivity>(StringComparer.OrdinalIgnoreCase);
		private readonly ConcurrentDictionary<string, IActivitiesGroup> _groups = new ConcurrentDictionary<string, IActivitiesGroup>(StringComparer.OrdinalIgnoreCase);

		public IViewActivity GetOrCreateView(string name, Func<IViewActivityBuilder> factory)
		{
			// If calls for the same new name race, GetOrAdd may run the factory more than once,
			// but only one result is stored and returned to every caller.
			return ((IViewActivity)_activities.GetOrAdd(
				name,
				n =>
				{
					var builder = factory();
					builder.Name = n;
					return builder.Build();
				})
			);
		}

		public IViewActivitiesGroup GetOrCreateViewGroup(string name, Func<IActivitiesGroupBuilder> factory)
		{
			return ((IViewActivitiesGroup)_groups.GetOrAdd(
				name,
				n =>
				{
					var builder = factory();
					builder.Name = n;
					return builder.Build();
				})
			);
		}
	}
}
