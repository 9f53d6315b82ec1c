/*
 * Fluent helpers for setting up a view activities controller with plugins and for observing
 * whether activities are active.
 */
using System;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Views.Activities;
using velneNex.Umbrella.Views.Activities.Layouting;
using velneNex.Umbrella.Views.Activities.Plugins;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Extensions to <see cref="IViewActivitiesController"/>.
	/// </summary>
	public static class ViewActivitiesControllerExtensions
	{
		public static ViewActivitiesController AddPlugin<TPlugin>(this ViewActivitiesController controller) where TPlugin : IControllerPlugin, new()
		{
			return controller.AddPlugin(new TPlugin());
		}

		/// <summary>
		/// The Type keys are not used; each factory is invoked once, in enumeration order, and its
		/// plugin is added.
		/// </summary>
		public static ViewActivitiesController AddPlugins(this ViewActivitiesController controller, IEnumerable<KeyValuePair<Type, Func<IControllerPlugin>>> plugins)
		{
			foreach (var plugin in plugins)
			{
				controller.AddPlugin(plugin.Value());
			}

			return controller;
		}

		/// <summary>
		/// Returns the controller passed in, whatever AddPlugin returns, so calls can be chained.
		/// </summary>
		public static ViewActivitiesController AddPlugins(this ViewActivitiesController controller, IEnumerable<IControllerPlugin> plugins)
		{
			foreach (var plugin in plugins)
			{
				controller.AddPlugin(plugin);
			}

			return controller;
		}

		/// <summary>
		/// Re-evaluated on every stack the controller emits: with no instance it is true when any
		/// activity is globally active, otherwise true only while that instance is among the global
		/// actives.
		/// </summary>
		public static IObservable<bool> GetAndObserveIsActivityActive(this IViewActivitiesController controller, IViewActivityInstance activityInstance = null)
		{
			return controller
				.GetAndObserveStack()
				.Select(stack => activityInstance == null ? stack.GlobalActives.Any() : stack.GlobalActives.Contains(activityInstance));
		}
	}
}
