/*
 * Maps each activity name, ignoring case, to the layout that declares a view for it, so a layout
 * with several views is stored once per activity. Lookups throw for unknown activities, so every
 * layout must be registered before any lookup.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Activities.ViewActivities;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Views.Activities.Layouting
{
	public class LayoutRegistry : ILayoutRegistry
	{
		private readonly ConcurrentDictionary<string, LayoutInfos> _layouts = new ConcurrentDictionary<string, LayoutInfos>(StringComparer.OrdinalIgnoreCase);

		public LayoutInfos GetLayout(string activity)
		{
			LayoutInfos infos;
			if (_layouts.TryGetValue(activity, out infos))
			{
				return infos;
			}

			throw new IndexOutOfRangeException("Their is no layout registered for activity '{0}'. Be sure to register all layouts before start the app.".InvariantCultureFormat(activity));
		}

		public IEnumerable<LayoutInfos> GetLayouts()
		{
			// One layout appears under each of its views' activities, so repeated values are
			// collapsed here.
			return _layouts.Values.Distinct();
		}

		public LayoutRegistry Register(LayoutInfos layout)
		{
			foreach (LayoutViewInfos view in layout.Views)
			{
				// The check runs per view, so any views added before a duplicate stays registered
				// when the exception is thrown.
				if (!_layouts.TryAdd(view.Activity, layout))
				{
					throw new InvalidOperationException("You cannot register 2 layouts for the same activity ('{0}').".InvariantCultureFormat(view.Activity));
				}
			}
			return this;
		}
	}
}
