/*
 * Builds Rx schedulers over a CoreDispatcher. NoRequeue walks down a chain of IWrappingScheduler
 * wrappers to the innermost scheduler, then wraps that scheduler in a NoRequeueDispatcherScheduler
 * at the requested priority. That wrapper runs work inline when called on the dispatcher thread
 * and the due time is not in the future. Otherwise it passes the work to its inner
 * CoreDispatcherScheduler.
 */
using System;
using System.Reactive.Concurrency;
using Windows.UI.Core;
using velneNex.Umbrella.Extensions;

namespace velneNex.Umbrella.Presentation.Extensions {
  /// <summary>
  /// Extension point for DispatcherScheduler.
  /// </summary>
  public static class DispatcherSchedulerExtensions {
    /// <summary>
    /// When trying to use <see cref="IScheduler.Schedule"/> with this scheduler and the requested time is in the past, it will be 
    /// scheduled just like for the DispatcherScheduler (ie, ignored/replaced).
    /// This means that you should schedule the work needed to start the process, then computing what to do instead.
    /// </summary>
    /// <param name="scheduler"></param>
    /// <param name="priority"></param>
    /// <returns></returns>
    public static IScheduler NoRequeue(this IScheduler scheduler, DispatcherPriority priority = DispatcherPriority.Normal) {
      if (scheduler == null) throw new ArgumentNullException(nameof(scheduler));
      var lastScheduler = scheduler;
      var wrapping = lastScheduler as IWrappingScheduler;
      // The loop stops at the first scheduler that is not a wrapper or whose Inner is null.
      // NoRequeueDispatcherScheduler is itself a wrapper, so passing one in unwraps it to its
      // CoreDispatcherScheduler, which is then rewrapped at the requested priority.
      while (wrapping?.Inner != null) {
        lastScheduler = wrapping?.Inner;
        wrapping = lastScheduler as IWrappingScheduler;
      }
      return ToNoRequeue(lastScheduler, priority);
    }

    public static IScheduler ToScheduler(this CoreDispatcher dispatcher, DispatcherPriority priority = DispatcherPriority.Normal) {
      // Converts the priority with ToCoreDispatcherPriority, so Idle becomes Low.
      return new CoreDispatcherScheduler(dispatcher, priority.ToCoreDispatcherPriority());
    }

    public static IScheduler ToNoRequeue(IScheduler scheduler, DispatcherPriority priority) {
      // An existing no-requeue scheduler is returned unchanged, and priority is ignored.
      if (scheduler is NoRequeueDispatcherScheduler) {
        return scheduler as NoRequeueDispatcherScheduler;
      }
      var coreScheduler = scheduler as CoreDispatcherScheduler;
      // Throws when the scheduler is neither a no-requeue scheduler nor a CoreDispatcherScheduler.
      if (!(scheduler is CoreDispatcherScheduler)) {
        throw new ArgumentException("Scheduler parameter or one of its parents must be a [Core]DispatcherScheduler.", nameof(scheduler));
      }
      return new NoRequeueDispatcherScheduler(coreScheduler, priority);
    }
  }
  public class NoRequeueDispatcherScheduler : IScheduler, IWrappingScheduler {
    private readonly CoreDispatcherScheduler _innerScheduler;

    /// <summary>
    /// Reuses the given scheduler when its priority already matches. Otherwise it builds a new
    /// CoreDispatcherScheduler on the same dispatcher; for example, requesting Idle over a Normal
    /// scheduler yields a new scheduler at Low.
    /// </summary>
    public NoRequeueDispatcherScheduler(CoreDispatcherScheduler innerScheduler, DispatcherPriority priority) {
      _innerScheduler = innerScheduler;
      var coreDispatcherPriority = priority.ToCoreDispatcherPriority();
      if (_innerScheduler.Priority != coreDispatcherPriority) {
        _innerScheduler = new CoreDispatcherScheduler(_innerScheduler.Dispatcher, coreDispatcherPriority);
      }
    }

    /// <summary>
    /// Same rule as above, but the priority is given directly as a CoreDispatcherPriority.
    /// </summary>
    public NoRequeueDispatcherScheduler(CoreDispatcherScheduler innerScheduler, CoreDispatcherPriority priority) {
      _innerScheduler = innerScheduler;
      if (_innerScheduler.Priority != priority) {
        _innerScheduler = new CoreDispatcherScheduler(_innerScheduler.Dispatcher, priority);
      }
    }

    public NoRequeueDispatcherScheduler(CoreDispatcher dispatcher, CoreDispatcherPriority priority) {
      _innerScheduler = new CoreDispatcherScheduler(dispatcher, priority);
    }
    /// <summary>
    /// Keeps the given scheduler and its priority as they are.
    /// </summary>
    public NoRequeueDispatcherScheduler(CoreDispatcherScheduler scheduler) {
      _innerScheduler = scheduler;
    }

    public IDisposable Schedule<TState>(TState state, Func<IScheduler, TState, IDisposable> action) {
      // On the dispatcher thread the action runs synchronously and receives this wrapper as its
      // scheduler. Off the thread, it is queued on the dispatcher.
      if (_innerScheduler.Dispatcher.HasThreadAccess) {
        return action(this, state);
      }
      return _innerScheduler.Schedule(state, action);
    }

    /// <summary>
    /// A zero or negative delay, such as minus one second, takes the immediate path. Positive
    /// delays are delegated to the inner scheduler.
    /// </summary>
    public IDisposable Schedule<TState>(TState state, TimeSpan dueTime, Func<IScheduler, TState, IDisposable> action) {
      return dueTime <= TimeSpan.Zero 
        ? Schedule(state, action) 
        : _innerScheduler.Schedule(state, dueTime, action);
    }

    public IDisposable Schedule<TState>(TState state, DateTimeOffset dueTime, Func<IScheduler, TState, IDisposable> action) {
      // Absolute times at or before Now are treated as immediate.
      return dueTime - Now <= TimeSpan.Zero ? Schedule(state, action) : _innerScheduler.Schedule(state, dueTime, action);
    }

    public DateTimeOffset Now => _innerScheduler.Now;
    public IScheduler Inner => _innerScheduler;
  }
}
