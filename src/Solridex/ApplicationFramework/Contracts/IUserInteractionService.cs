/*
 * Exposes an observable stream of InteractionMode values.
 */
using ApplicationFramework.Entities;
using System;

namespace ApplicationFramework.Contracts
{
	public interface IUserInteractionService
	{
		IObservable<InteractionMode> ObserveInteractionMode();
	}
}
