/*
 * Converts the outcome of a request to start a view activity into the launch mode its instance
 * gets, through one switch with no shared state. Started and Created share one mode, each
 * already-running outcome keeps its own, and every other value throws.
 */
using System;
using System.Security.Cryptography;
using velneNex.Umbrella;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Presentation;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Presentation.Navigation;
using velneNex.Umbrella.Views.Activities;
using velneNex.Umbrella.Views.Activities.Plugins;
using velneNex.Umbrella.Views.Navigation;
using velneNex.Umbrella.Extensibility;
using velneNex.Umbrella.Validation;
using System.Reactive.Linq;
using velneNex.Umbrella.Views.Services.ViewPresenters;
using velneNex.Umbrella.Collections;
using Windows.UI.Xaml.Controls;
using Windows.UI.Xaml;

namespace velneNex.Umbrella.Extensions
{
	internal static class ViewActivityStartingResultExtensions
	{
		/// <summary>
		/// Maps the outcome of a start request onto a launch mode.
		/// </summary>
		public static InstanceLaunchMode ToLaunchMode(this ViewActivityStartingResult result)
		{
			switch (result)
			{
				// A freshly started activity and a newly created one both count as a new instance,
				// so they fall through to one return.
				case ViewActivityStartingResult.Started:
				case ViewActivityStartingResult.Created:
					return InstanceLaunchMode.New;

				case ViewActivityStartingResult.AlreadyRunningWithSameParameters:
					return InstanceLaunchMode.SameParametersFound;

				case ViewActivityStartingResult.AlreadyRunningWithDifferentParameters:
					return InstanceLaunchMode.DifferentParametersFound;

				// Aborted has no launch mode. Callers must check for it before converting, or this
				// throws.
				case ViewActivityStartingResult.Aborted:
					throw new ArgumentOutOfRangeException("result", "Cannot convert Aborted to a activity launch mode. You have to handle this case specifically.");

				// Any value not listed above, such as an integer cast to the enum, ends here.
				default:
					throw new NotSupportedException("Unknown result " + result);
			}
		}
	}
}
