/*
 * Observable streams of app visibility, activation, deactivation and network availability.
 */
using System;
using System.Reactive;

namespace velneNex.Umbrella.Services.Contract.ApplicationState
{
	public interface IApplicationStateService
	{
		IObservable<bool> ApplicationVisibility { get; }

		IObservable<Unit> Activated { get; }

		IObservable<Unit> Deactivated { get; }

		IObservable<bool> GetAndObserveIsNetworkAvailable();
	}
}
