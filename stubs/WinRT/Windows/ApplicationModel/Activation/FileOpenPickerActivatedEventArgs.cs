// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Storage.Pickers.Provider;

namespace Windows.ApplicationModel.Activation
{
	public sealed class FileOpenPickerActivatedEventArgs : IActivatedEventArgs
	{
		private FileOpenPickerActivatedEventArgs()
		{
		}

		/// <summary>
		/// Always null here; Windows supplies the picker's UI.
		/// </summary>
		public FileOpenPickerUI FileOpenPickerUI { get; }

		public ActivationKind Kind => ActivationKind.FileOpenPicker;

		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; } = new SplashScreen();
	}
}
