// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.ApplicationModel.Activation
{
	public sealed class FileSavePickerActivatedEventArgs : IActivatedEventArgs
	{
		private FileSavePickerActivatedEventArgs()
		{
		}

		public ActivationKind Kind => ActivationKind.FileSavePicker;

		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; } = new SplashScreen();
	}
}
