// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Storage.Pickers.Provider;

namespace Windows.ApplicationModel.Activation
{
	public sealed class FileOpenPickerActivatedEventArgs : IActivatedEventArgs
	{
		internal FileOpenPickerActivatedEventArgs(FileOpenPickerUI fileOpenPickerUI, ApplicationExecutionState previousExecutionState)
		{
			FileOpenPickerUI = fileOpenPickerUI;
			PreviousExecutionState = previousExecutionState;
		}

		public FileOpenPickerUI FileOpenPickerUI { get; }

		public ActivationKind Kind => ActivationKind.FileOpenPicker;

		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; } = new SplashScreen();
	}
}
