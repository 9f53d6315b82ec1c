/*
 * Extends the back button service with hardware button presence and camera half-press, press and
 * release events.
 */
using System;
using System.Reactive;

namespace velneNex.Umbrella.Services.Input
{
	public interface IHardwareButtonsService : IBackButtonService
	{
		bool AreHardwareButtonsPresent { get; }

		IObservable<Unit> ObserveCameraHalfPressed();
		IObservable<Unit> ObserveCameraPressed();
		IObservable<Unit> ObserveCameraReleased();
	}
}
