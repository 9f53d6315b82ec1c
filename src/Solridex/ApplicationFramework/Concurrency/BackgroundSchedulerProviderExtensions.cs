using velneNex.Umbrella;
using velneNex.Umbrella.Concurrency;

namespace ApplicationFramework.Concurrency
{
	/// <summary>
	/// Shorthand accessors that each return the scheduler for one SchedulerScope from the provider.
	/// </summary>
	public static class BackgroundSchedulerProviderExtensions
	{
		/// <summary>
		/// Schedule a normal background task.
		/// </summary>
		public static IPriorityScheduler GenericBackgroundProcessing(this IBackgroundSchedulerProvider<SchedulerScope> schedulers)
		{
			return schedulers.Get(SchedulerScope.GenericBackgroundProcessing);
		}

		/// <summary>
		/// Schedule a background task that is initializing the application.
		/// </summary>
		public static IPriorityScheduler AppInitialization(this IBackgroundSchedulerProvider<SchedulerScope> schedulers)
		{
			return schedulers.Get(SchedulerScope.ApplicationInitialization);
		}

		/// <summary>
		/// Schedule a background task that perform requests for third party services.
		/// </summary>
		public static IPriorityScheduler ServiceRequests(this IBackgroundSchedulerProvider<SchedulerScope> schedulers)
		{
			return schedulers.Get(SchedulerScope.ServiceRequests);
		}

		/// <summary>
		/// Schedule a background task that perform database or file operations.
		/// </summary>
		public static IPriorityScheduler FileAndDatabase(this IBackgroundSchedulerProvider<SchedulerScope> schedulers)
		{
			return schedulers.Get(SchedulerScope.FileAndDatabase);
		}

		/// <summary>
		/// Schedule a background task that perform logging operations.
		/// </summary>
		public static IPriorityScheduler Logging(this IBackgroundSchedulerProvider<SchedulerScope> schedulers)
		{
			return schedulers.Get(SchedulerScope.Logging);
		}

		/// <summary>
		/// Schedule a background task that should only be completed when the device is idle.
		/// </summary>
		public static IPriorityScheduler Idle(this IBackgroundSchedulerProvider<SchedulerScope> schedulers)
		{
			return schedulers.Get(SchedulerScope.Idle);
		}
	}
}
