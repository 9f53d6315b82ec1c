using System;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Activities.ViewActivities
{
	/// <summary>
	/// Extensions methods for <see cref="IViewActivityRegistry"/>.
	/// </summary>
	public static class ViewActivityRegistryExtensions
	{
		/// <summary>
		/// Gets an activity by its name, or throws if not found.
		/// </summary>
		/// <param name="registry">The registry.</param>
		/// <param name="name">The name.</param>
		/// <returns>Returns the activity infos.</returns>
		/// <exception cref="ArgumentOutOfRangeException">Activity with specified name was not found.</exception>
		public static ViewActivityInfos GetActivity(this IViewActivityRegistry registry, string name)
		{
			var activity = registry.FindActivity(name);

			// Turns the null from FindActivity into an exception naming the missing activity.
			if (activity == null)
			{
				throw new ArgumentOutOfRangeException(nameof(name), "Cannot find activity '{0}'.".InvariantCultureFormat(name));
			}

			return activity;
		}
	}
}
