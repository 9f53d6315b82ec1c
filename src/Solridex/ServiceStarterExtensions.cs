using System;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella;
using velneNex.Umbrella.Patterns.IoC;

namespace Solridex
{
#if LEGACY_SERVICE_STARTER_VARIANT // IServiceStarter.cs declares the kept interface (with IDisposable)
	/// <summary>
	/// Provides a mechanism to start services within Solridex.
	/// </summary>
	public interface IServiceStarter : IServiceLocatorProvider
	{
		/// <summary>
		/// Starts the specified service, scheduling an operation to do the starting on the specified scheduler.
		/// </summary>
		/// <param name="startingOperation">The starting operation.</param>
		/// <param name="startingScheduler">The scheduler to use for starting.</param>
		void Start(Func<IServiceLocator, IDisposable> startingOperation, IScheduler startingScheduler);

		/// <summary>
		/// Starts the specified service after a given time period, scheduling an operation to do the starting on the specified scheduler.
		/// </summary>
		/// <param name="startingOperation">The starting operation.</param>
		/// <param name="startingScheduler">The scheduler to use for starting.</param>
		/// <param name="dueTime">The time period to wait before starting service.</param>
		void Start(Func<IServiceLocator, IDisposable> startingOperation, IScheduler startingScheduler, TimeSpan dueTime);

		/// <summary>
		/// Starts the specified service, scheduling an operation to do the starting on the specified scheduler.
		/// </summary>
		/// <param name="startingOperation">The starting operation.</param>
		/// <param name="startingScheduler">The scheduler to use for starting.</param>
		void Start(Func<CancellationToken, IServiceLocator, Task> startingOperation, IScheduler startingScheduler);

		/// <summary>
		/// Starts the specified service after a given time period, scheduling an operation to do the starting on the specified scheduler.
		/// </summary>
		/// <param name="startingOperation">The starting operation.</param>
		/// <param name="startingScheduler">The scheduler to use for starting.</param>
		/// <param name="dueTime">The time period to wait before starting service.</param>
		void Start(Func<CancellationToken, IServiceLocator, Task> startingOperation, IScheduler startingScheduler, TimeSpan dueTime);
	}
#endif

	/// <summary>
	/// Extends the <see cref="IServiceStarter"/> interface.
	/// </summary>
	public static class ServiceStarterExtensions
	{
		/// <summary>
		/// Creates a new <see cref="IServiceStarter" /> and registers it within the container.
		/// </summary>
		/// <param name="container">The container.</param>
		/// <param name="name">The string to use to key on, when registering the starter within the container.</param>
		/// <returns>An IServiceStarter.</returns>
		public static IServiceStarter GetServiceStarter(this Container container, string name)
		{
			// The starter keeps the container itself, so every service it starts is resolved from
			// this same container.
			var starter = new ServiceStarter(container);
			
			// The cast registers the instance under the interface type with the given name, so
			// lookups must ask for IServiceStarter rather than ServiceStarter.
			container.Register(name, (IServiceStarter)starter);

			return starter;
		}

		/// <summary>
		/// Starts the specified service as an instantiated type, scheduling an operation to do the starting on the specified scheduler.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="starter">The starter.</param>
		/// <param name="startingOperation">The starting operation.</param>
		/// <param name="startingScheduler">The scheduler to use for starting.</param>
		public static void Start<T>(this IServiceStarter starter, Func<T, IDisposable> startingOperation, IScheduler startingScheduler)
		{
			// The service is resolved from the locator only when the scheduler runs the operation,
			// not when Start is called, so a type registered after this call is still found.
			starter.Start(serviceLocator => startingOperation(serviceLocator.GetInstance<T>()), startingScheduler);
		}

		/// <summary>
		/// Starts the specified service as an instantiated type after a given time period, scheduling an operation to do the starting on the specified scheduler.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="starter">The starter.</param>
		/// <param name="startingOperation">The starting operation.</param>
		/// <param name="startingScheduler">The scheduler to use for starting.</param>
		/// <param name="dueTime">The time period to wait before starting service.</param>
		public static void Start<T>(this IServiceStarter starter, Func<T, IDisposable> startingOperation, IScheduler startingScheduler, TimeSpan dueTime)
		{
			// Resolution happens after the delay, inside the scheduled operation, so the container
			// only needs to know T by the time dueTime has passed.
			starter.Start(serviceLocator => startingOperation(serviceLocator.GetInstance<T>()), startingScheduler, dueTime);
		}

		/// <summary>
		/// Starts the specified service as an instantiated type, scheduling an operation to do the starting on the specified scheduler.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="starter">The starter.</param>
		/// <param name="startingOperation">The starting operation.</param>
		/// <param name="startingScheduler">The scheduler to use for starting.</param>
		public static void Start<T>(this IServiceStarter starter, Func<CancellationToken, T, Task> startingOperation, IScheduler startingScheduler)
		{
			// The cancellation token from the scheduler is passed through unchanged, so disposing
			// the starter can cancel the operation while it is running.
			starter.Start((ct, serviceLocator) => startingOperation(ct, serviceLocator.GetInstance<T>()), startingScheduler);
		}

		/// <summary>
		/// Starts the specified service as an instantiated type after a given time period, scheduling an operation to do the starting on the specified scheduler.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="starter">The starter.</param>
		/// <param name="startingOperation">The starting operation.</param>
		/// <param name="startingScheduler">The scheduler to use for starting.</param>
		/// <param name="dueTime">The time period to wait before starting service.</param>
		public static void Start<T>(this IServiceStarter starter, Func<CancellationToken, T, Task> startingOperation, IScheduler startingScheduler, TimeSpan dueTime)
		{
			// As above, T is resolved only once the delayed work begins, and the token still
			// reaches the operation.
			starter.Start((ct, serviceLocator) => startingOperation(ct, serviceLocator.GetInstance<T>()), startingScheduler, dueTime);
		}
	}
}
