/*
 * Runs start-up work on a caller-chosen Rx scheduler, passing the container to each operation as
 * its service locator. Each Start overload adds the returned scheduling handle to one shared
 * CompositeDisposable, so Dispose cancels work still pending.
 */
using System;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommonServiceLocator;
using velneNex.Umbrella.Extensions;
using velneNex.Umbrella.Patterns.IoC;

namespace Solridex
{
	public class ServiceStarter : IServiceStarter, IDisposable
	{
		private readonly Container _container;
		/// <summary>
		/// Holds handles from every Start call; items added after disposal are disposed
		/// immediately.
		/// </summary>
		private readonly CompositeDisposable _disposables = new CompositeDisposable();

		public ServiceStarter(Container container)
		{
			_container = container;
		}

		public IServiceLocator ServiceLocator
		{
			get { return _container; }
		}

		public void Start(Func<IServiceLocator, IDisposable> startingOperation, IScheduler startingScheduler)
		{
			// The IDisposable returned by the operation is tied to the scheduled item, so
			// disposing the starter also disposes it.
			startingScheduler.Schedule((object)null, (_, __) => startingOperation(_container)).DisposeWith(_disposables);
		}

		public void Start(Func<IServiceLocator, IDisposable> startingOperation, IScheduler startingScheduler, TimeSpan dueTime)
		{
			startingScheduler.Schedule((object)null, dueTime, (_, __) => startingOperation(_container)).DisposeWith(_disposables);
		}

		public void Start(Func<CancellationToken, IServiceLocator, Task> startingOperation, IScheduler startingScheduler)
		{
			// Disposing the handle signals ct, so a running operation can observe cancellation.
			startingScheduler.ScheduleAsync((object)null, async (x, __, ct) => await startingOperation(ct, _container)).DisposeWith(_disposables);
		}

		public void Start(Func<CancellationToken, IServiceLocator, Task> startingOperation, IScheduler startingScheduler, TimeSpan dueTime)
		{
			startingScheduler.ScheduleAsync(dueTime, async (x, ct) => await startingOperation(ct, _container)).DisposeWith(_disposables);	
		}

		public void Dispose()
		{
			_disposables.Dispose();
		}
	}
}
