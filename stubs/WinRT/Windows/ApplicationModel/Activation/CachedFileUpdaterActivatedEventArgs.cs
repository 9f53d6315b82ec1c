// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.ApplicationModel.Activation
{
	public sealed class CachedFileUpdaterActivatedEventArgs : IActivatedEventArgs
	{
		private CachedFileUpdaterActivatedEventArgs()
		{
		}

		public ActivationKind Kind => ActivationKind.CachedFileUpdater;

		/// <summary>
		/// Always NotRunning here, unlike Windows' actual state.
		/// </summary>
		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; } = new SplashScreen();
	}
}
