/*
 * Combines and copies view updates. Merge takes whichever update carries an Instance as the base
 * and gives it both removal lists. WithInstance and WithToRemove each build a new ViewUpdate from
 * an existing one with one property replaced.
 */
using System;
using System.Linq;


using velneNex.Umbrella.Views.Activities;

namespace velneNex.Umbrella.Extensions
{
	public static class ViewUpdateExtensions
	{
		public static IViewUpdate Merge(this IViewUpdate first, IViewUpdate second)
		{
			if (first.Instance != null && second.Instance != null)
			{
				throw new InvalidOperationException("Cannot merge two view updates which have an instance configured");
			}

			// If neither update has an Instance, second becomes the base, and the Except step then
			// drops null entries from the merged removal list.
			var config = first.Instance == null ? second : first;

			var toRemove = first
				.ToRemove
				.Concat(second.ToRemove)
				.Except(new[] { config.Instance })
				.Distinct()
				.ToArray();

			return config.WithToRemove(toRemove);
		}

		public static IViewUpdate WithInstance(this IViewUpdate update, Presentation.Activities.ViewActivities.IViewActivityInstance instance)
		{
			return new ViewUpdate(update) {Instance = instance};
		}

		public static IViewUpdate WithToRemove(this IViewUpdate update, Presentation.Activities.ViewActivities.IViewActivityInstance[] toRemove)
		{
			return new ViewUpdate(update) {ToRemove = toRemove};
		}
	}
}
