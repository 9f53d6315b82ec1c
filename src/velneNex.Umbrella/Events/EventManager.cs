using System;
using System.Threading;

namespace velneNex.Umbrella.Events
{
	/// <summary>
	/// Keeps the handlers of an event and raises each one on the synchronization context of the
	/// thread that added it (at once when that is the current context, or when there was none).
	/// </summary>
	public class EventManager<THandler, TArgs> : EventManagerBase<THandler, TArgs>
		where THandler : Delegate
	{
		/// <param name="owner">The sender of the raised events.</param>
		/// <param name="raiseMethodSelector">Returns the invoke method of a handler, such as <c>h => h.Invoke</c>.</param>
		/// <param name="isAutoweak">Whether handlers on ordinary objects are held weakly.</param>
		public EventManager(object owner, Func<THandler, Action<object, TArgs>> raiseMethodSelector, bool isAutoweak = false)
			: base(owner, raiseMethodSelector, isAutoweak)
		{
		}

		protected override object CaptureContext()
		{
			return SynchronizationContext.Current;
		}

		protected override void Dispatch(object context, Action raise)
		{
			var synchronizationContext = context as SynchronizationContext;

			if (synchronizationContext == null || synchronizationContext == SynchronizationContext.Current)
			{
				raise();
			}
			else
			{
				synchronizationContext.Post(_ => raise(), null);
			}
		}
	}
}
