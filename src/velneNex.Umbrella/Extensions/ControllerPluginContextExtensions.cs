/*
 * Adds a helper that stops several view activity instances at once through a plugin context.
 */
using System;
using System.Threading.Tasks;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Views.Activities.Plugins;
using System.Reactive.Linq;
using velneNex.Umbrella.Views.Controls;
using System.Linq;
using Windows.UI.Xaml;
using System.Threading;
using velneNex.Umbrella.Views;

namespace velneNex.Umbrella.Extensions
{
	public static class ControllerPluginContextExtensions
	{
		public static async Task Stop(this IControllerPluginContext manager, CancellationToken ct, params IViewActivityInstance[] activities)
		{
			// Each activity is stopped with force set, all stops run concurrently, and the task
			// completes once every one has finished.
			await Task.WhenAll(activities.Select(a => manager.Stop(ct, a, force: true)));
		}
	}
}
