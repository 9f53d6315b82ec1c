// Part of the stand-in for the Windows Runtime.
using System;
using System.Collections.Generic;
using System.IO;
using Windows.Storage;

namespace Windows.ApplicationModel.Activation
{
	public sealed class FileActivatedEventArgs : IActivatedEventArgs
	{
		private FileActivatedEventArgs()
		{
		}

		public ActivationKind Kind => ActivationKind.File;

		/// <summary>
		/// Always NotRunning here, unlike Windows' actual state.
		/// </summary>
		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; } = new SplashScreen();
	}
}
