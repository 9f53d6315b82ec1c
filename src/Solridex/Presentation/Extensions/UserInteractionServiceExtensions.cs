/*
 * Turns the service's interaction mode stream into a boolean stream that is true when the mode is
 * Touch and false for any other mode.
 */
using ApplicationFramework.Entities;
using ApplicationFramework.Contracts;
using JetBrains.Annotations;
using Newtonsoft.Json.Linq;
using System;
using System.Reactive.Linq;

namespace Solridex.Presentation.Extensions
{
    public static class UserInteractionServiceExtensions
    {
		public static IObservable<bool> ObserveIsTouchInteraction([NotNull] this IUserInteractionService service)
		{
			return service.ObserveInteractionMode().Select(mode => mode == InteractionMode.Touch);
		}
	}
}
