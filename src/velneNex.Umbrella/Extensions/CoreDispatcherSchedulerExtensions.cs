/*
 * Builds Rx schedulers bound to a XAML element's dispatcher, falling back to the current
 * synchronization context while running in the designer.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Reactive.Linq;
using velneNex.Umbrella.Collections;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Extensibility;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Extensions
{
	using System.Threading;
	using Windows.ApplicationModel;
	using Windows.UI.Core;
	using Windows.UI.Xaml;

	/// <summary>
	/// Extension methods to obtain Schedulers from UI framework objects.
	/// </summary>
	public static class CoreDispatcherSchedulerExtensions
	{
		/// <summary>
		/// The priority goes to the dispatcher scheduler; in design mode it is ignored.
		/// </summary>
		public static IScheduler GetDispatcherScheduler(this DependencyObject element, CoreDispatcherPriority priority = CoreDispatcherPriority.Normal)
		{
			if (DesignMode.DesignModeEnabled)
			{
				return new SynchronizationContextScheduler(SynchronizationContext.Current);
			}

			return new System.Reactive.Concurrency.CoreDispatcherScheduler(element.Dispatcher, priority);
		}

		/// <summary>
		/// Outside the designer, the cache is looked up by dispatcher and priority name, and the
		/// factory builds a BatchScheduler over a dispatcher scheduler when needed; the designer
		/// path builds a new unbatched scheduler on every call.
		/// </summary>
		public static IScheduler GetDispatcherBatchedScheduler(this DependencyObject element, CoreDispatcherPriority priority = CoreDispatcherPriority.Normal)
		{
			if (DesignMode.DesignModeEnabled)
			{
				return new SynchronizationContextScheduler(SynchronizationContext.Current);
			}

			return _batchedDispatchers.GetValue(
				element.Dispatcher,
				priority.ToString(),
				() => new BatchScheduler(new System.Reactive.Concurrency.CoreDispatcherScheduler(element.Dispatcher, priority))
			);
		}
		private static WeakAttachedDictionary<CoreDispatcher, string> _batchedDispatchers = new WeakAttachedDictionary<CoreDispatcher, string>();
	}
}
