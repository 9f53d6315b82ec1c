using System;
using System.Reactive.Concurrency;

namespace velneNex.Umbrella.Events
{
	/// <summary>
	/// Keeps the handlers of an event and raises them all on one scheduler (typically the
	/// dispatcher).
	/// </summary>
	public class SingleSchedulerEventManager<THandler, TArgs> : EventManagerBase<THandler, TArgs>
		where THandler : Delegate
	{
		private readonly IScheduler _scheduler;

		/// <param name="owner">The sender of the raised events.</param>
		/// <param name="raiseMethodSelector">Returns the invoke method of a handler, such as <c>h => h.Invoke</c>.</param>
		/// <param name="scheduler">The scheduler the handlers run on.</param>
		/// <param name="isAutoweak">Whether handlers on ordinary objects are held weakly.</param>
		public SingleSchedulerEventManager(object owner, Func<THandler, Action<object, TArgs>> raiseMethodSelector, IScheduler scheduler, bool isAutoweak = false)
			: base(owner, raiseMethodSelector, isAutoweak)
		{
			_scheduler = scheduler ?? throw new ArgumentNullException(nameof(scheduler));
		}

		protected override object CaptureContext()
		{
			return null;
		}

		protected override void Dispatch(object context, Action raise)
		{
			_scheduler.Schedule(raise);
		}
	}
}
