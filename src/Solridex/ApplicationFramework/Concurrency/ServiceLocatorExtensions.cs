using CommonServiceLocator;
using velneNex.Umbrella.Concurrency;

namespace ApplicationFramework.Concurrency
{
	/// <summary>
	/// Resolves the application's scheduler provider from the service locator.
	/// </summary>
	public static class ServiceLocatorExtensions
	{
		/// <summary>
		/// Provides access to Scheduler instances for the application.
		/// </summary>
		public static IBackgroundSchedulerProvider<SchedulerScope> Schedulers(this IServiceLocator serviceLocator)
		{
			return serviceLocator.GetInstance<IBackgroundSchedulerProvider<SchedulerScope>>();
		}
	}
}
