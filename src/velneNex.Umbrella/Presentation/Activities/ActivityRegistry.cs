/*
 * Maps activity names, compared without regard to case, to activities in a concurrent dictionary.
 */
using velneNex.Umbrella.Extensions;
using System.Collections.Concurrent;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace velneNex.Umbrella.Presentation.Activities
{
    public class ActivityRegistry : IActivityRegistry
	{
		private readonly ConcurrentDictionary<string, IActivity> _activities = new ConcurrentDictionary<string, IActivity>(StringComparer.OrdinalIgnoreCase);
		public IActivity FindActivity(string name)
		{
			IActivity activity;
			// An unknown name returns null rather than throwing.
			_activities.TryGetValue(name, out activity);
			return activity;
		}
		public ActivityRegistry Register(IActivity activity)
		{
			// A name already present, in any letter case, makes TryAdd fail, so registering it
			// again throws and the first entry stays.
			if (!_activities.TryAdd(activity.Name, activity))
			{
				throw new InvalidOperationException("Cannot register 2 activities with same name ('{0}')".InvariantCultureFormat(activity.Name));
			}
			return this;
		}
	}
}
