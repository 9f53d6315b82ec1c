using System;
using System.Linq;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using velneNex.Umbrella.Presentation.Activities.ViewActivities;
using velneNex.Umbrella.Services.Input;
using velneNex.Umbrella.Views.Activities.Layouting;

namespace velneNex.Umbrella.Extensions
{
	/// <summary>
	/// Back navigation through the back button.
	/// </summary>
	public static class ViewActivitiesControllerBackButtonExtensions
	{
		/// <summary>
		/// Registers the controller as the last handler of the back button: while the default
		/// window shows more than one activity, pressing back restores the previous one. Disposing
		/// the result unregisters it.
		/// </summary>
		/// <param name="dispatcher">The dispatcher of the window; by default the one of the controller.</param>
		public static IDisposable HandleBackButton(this IViewActivitiesController controller, IBackButtonManager backButtonManager, IScheduler dispatcher = null)
		{
			if (controller == null) throw new ArgumentNullException(nameof(controller));
			if (backButtonManager == null) throw new ArgumentNullException(nameof(backButtonManager));

			var canGoBack = controller
				.GetAndObserveStack(throttling: 0)
				.Select(stack => stack.Stack.Skip(1).Any())
				.DistinctUntilChanged();

			return backButtonManager.RegisterHandler(
				BackButtonHandlerPriority.ViewActivitiesController,
				canGoBack,
				ct => controller.RestorePrevious(ct),
				dispatcher ?? (controller as ViewActivitiesController)?.Dispatcher ?? Scheduler.CurrentThread);
		}
	}
}
