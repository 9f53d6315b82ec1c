using System;
using System.Reactive.Concurrency;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella;

namespace Solridex
{
    /// <summary>
    /// Defines the interface used to execute application starting operations.
    /// </summary>
    public interface IServiceStarter : IDisposable, IServiceLocatorProvider
    {
        /// <summary>
        /// Starts the application starting operation.
        /// </summary>
        /// <param name="startingOperation">The operation to run during
        /// start-up.</param>
        /// <param name="startingScheduler">The scheduler to use when executing
        /// the <paramref name="startingOperation"/>.</param>
        /// <param name="dueTime">The delay between the lazy service start and
        /// the <paramref name="startingOperation"/> execution.</param>
        void Start(Func<IServiceLocator, IDisposable> startingOperation, IScheduler startingScheduler, TimeSpan dueTime);

        /// <summary>
        /// Starts the application starting operation.
        /// </summary>
        /// <param name="startingOperation">The operation to run during
        /// start-up.</param>
        /// <param name="startingScheduler">The scheduler to use when executing
        /// the <paramref name="startingOperation"/>.</param>
        void Start(Func<IServiceLocator, IDisposable> startingOperation, IScheduler startingScheduler);

        /// <summary>
        /// Starts the application starting operation.
        /// </summary>
        /// <param name="startingOperation">The operation to run during
        /// start-up.</param>
        /// <param name="startingScheduler">The scheduler to use when executing
        /// the <paramref name="startingOperation"/>.</param>
        /// <param name="dueTime">The delay between the lazy service start and
        /// the <paramref name="startingOperation"/> execution.</param>
        void Start(Func<CancellationToken, IServiceLocator, Task> startingOperation, IScheduler startingScheduler, TimeSpan dueTime);

        /// <summary>
        /// Starts the application starting operation.
        /// </summary>
        /// <param name="startingOperation">The operation to run during
        /// start-up.</param>
        /// <param name="startingScheduler">The scheduler to use when executing
        /// the <paramref name="startingOperation"/>.</param>
        void Start(Func<CancellationToken, IServiceLocator, Task> startingOperation, IScheduler startingScheduler);
    }
}
