/*
 * Adds a Diagnostics() extension to an activity provider that returns a DiagnosticActivities
 * object wrapping it. Each of its two methods asks that provider for a content view activity bound
 * to a fixed diagnostic view model type.
 */
using System.Runtime.CompilerServices;
using velneNex.Umbrella.Presentation.Activities.Building;
using velneNex.Umbrella.Presentation.Activities.Common.Diagnostics;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;

namespace velneNex.Umbrella.Presentation.Activities.Common
{
	public static class CommonActivities
	{
		public static DiagnosticActivities Diagnostics(this IActivityProvider provider)
		{
			return new DiagnosticActivities(provider);
		}
	}

	public class DiagnosticActivities
	{
		private readonly IActivityProvider _provider;

		internal DiagnosticActivities(IActivityProvider provider)
		{
			_provider = provider;
		}

		/// <summary>
		/// When name is omitted, the compiler passes the calling member's name, so each caller gets
		/// an activity named after itself.
		/// </summary>
		public IViewActivity ViewActivitiesController([CallerMemberName] string name = null)
			=> _provider.Content<ViewActivitiesControllerViewModel>(name);

		public IViewActivity ViewPool([CallerMemberName] string name = null)
			=> _provider.Content<SelfLearningPredictiveViewPoolViewModel>(name);
	}
}
