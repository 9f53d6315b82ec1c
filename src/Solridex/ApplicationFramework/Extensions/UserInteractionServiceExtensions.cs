/*
 * Maps the service's interaction-mode stream to booleans that are true while the mode equals a
 * chosen one, with a mouse shortcut.
 */
using System;
using System.Reactive.Linq;
using ApplicationFramework.Contracts;
using ApplicationFramework.Entities;

namespace ApplicationFramework.Extensions
{
	public static class UserInteractionServiceExtensions
	{
		public static IObservable<bool> GetAndObserveIsUsingMouseInput(this IUserInteractionService service)
		{
			return service.GetAndObserveIsTargetInput(InteractionMode.Mouse);
		}

		public static IObservable<bool> GetAndObserveIsTargetInput(this IUserInteractionService service, InteractionMode targetMode)
		{
			// Each mode emitted yields one boolean; repeated identical values are not filtered
			// out.
			return service
				.ObserveInteractionMode()
				.Select(mode => mode == targetMode);
		}
	}
}
