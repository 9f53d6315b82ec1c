/*
 * Builds a set of schedulers in which the thread pool, current-thread and immediate schedulers,
 * and the dispatcher when one is read, are wrapped with AsSafe; the thread pool and dispatcher
 * wrappers report to the supplied exception callback. Optional decorators are applied on top of
 * that wrapping. NewThread and CreateEventLoop always throw.
 */
using System;
using System.Reactive.Concurrency;
using Windows.UI.Core;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Concurrency
{

	[Obsolete("Prefer the use of Schedulers.Default")]
	public class GenericSchedulers : ISchedulers
	{
		private readonly Action<Exception> _onUnhandledException;

		public GenericSchedulers(Action<Exception> onUnhandledException,
			Func<IScheduler, IScheduler> threadPoolDecorator = null,
			Func<IScheduler, IScheduler> dispatcherDecorator = null,
			bool requireDispatcher = false)
		{
			_onUnhandledException = onUnhandledException;

			ThreadPool = Scheduler.Default.AsSafe(_onUnhandledException);
			// Reads the current dispatcher when built on the UI thread, or when one is required.
			if (requireDispatcher || CoreWindow.GetForCurrentThread() != null)
			{
				Dispatcher = CoreDispatcherScheduler.Current.AsSafe(_onUnhandledException);
			}
			// A null decorator leaves the scheduler as it was, since that same scheduler is the
			// fallback. The dispatcher decorator receives null when no dispatcher was read.
			ThreadPool = threadPoolDecorator.SelectOrDefault(a => a(ThreadPool), ThreadPool);
			Dispatcher = dispatcherDecorator.SelectOrDefault(a => a(Dispatcher), Dispatcher);

			CurrentThread = Scheduler.CurrentThread.AsSafe();
			Immediate = Scheduler.Immediate.AsSafe();

			// Construction fails unless Schedulers.Provider has been set beforehand.
			if (Schedulers.Provider == null)
			{
				throw new InvalidOperationException("Schedulers.Default has not been initialized. It should be initialized using a madian (default) priority scheduler.");
			}
		}

		public IScheduler Dispatcher { get; private set; }

		public IScheduler ThreadPool { get; private set; }

		public IScheduler NewThread
		{
			get { throw new NotSupportedException("New Thread is not supported on WinRT"); }
		}

		public virtual IDisposableScheduler CreateEventLoop(Action<Exception> onUnhandledException = null, string name = null)
		{
			throw new NotSupportedException("Event loop schedule is not supported on WinRT");
		}


		public IScheduler CurrentThread
		{
			get;
			private set;
		}

		public IScheduler Immediate
		{
			get;
			private set;
		}
	}
}
