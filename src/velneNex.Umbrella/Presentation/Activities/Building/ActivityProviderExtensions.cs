/*
 * Shortcuts that register activities through the provider. Each activity is named after the
 * calling member through CallerMemberName, so a property named Home yields a cached activity named
 * "Home".
 */
using System;
using System.Runtime.CompilerServices;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Presentation.Activities.Building
{
	public static class ActivityProviderExtensions
	{
		public static IViewActivity Content<TViewModel>(this IActivityProvider provider, [CallerMemberName]string name = null)
		{
			return provider.GetOrCreateView(name, () => new ContentViewActivityBuilder(typeof(TViewModel)));
		}

		public static IViewActivity Content<TViewModel>(this IActivityProvider provider, Action<ContentViewActivityBuilder> buildAction, [CallerMemberName]string name = null)
		{
			// The lambda runs only when the name is not cached yet. Later calls with another
			// buildAction get the existing activity, and that buildAction is never applied.
			return provider.GetOrCreateView(name, () => new ContentViewActivityBuilder(typeof(TViewModel)).Apply(buildAction));
		}


		public static IViewActivitiesGroup Flow(this IActivityProvider provider, Action<FlowBuilder> buildAction, [CallerMemberName]string name = null)
		{
			return provider.GetOrCreateViewGroup(name, () => new FlowBuilder().Apply(buildAction));
		}
	}
}
