// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.ApplicationModel.Activation
{
	public interface IActivatedEventArgs
	{
		ActivationKind Kind { get; }

		ApplicationExecutionState PreviousExecutionState { get; }

		SplashScreen SplashScreen { get; }
	}
}
