// Part of the stand-in for the Windows Runtime.
using System;
using Windows.ApplicationModel.Contacts;
using Windows.Storage.Pickers;
using Windows.Storage.Provider;

namespace Windows.ApplicationModel.Activation
{
	public enum ActivationKind
	{
		Launch = 0,
		Search = 1,
		ShareTarget = 2,
		File = 3,
		Protocol = 4,
		FileOpenPicker = 5,
		FileSavePicker = 6,
		CachedFileUpdater = 7,
		ContactPicker = 8,
		Device = 9,
		PrintTaskSettings = 10,
		CameraSettings = 11,
		RestrictedLaunch = 12,
		AppointmentsProvider = 13,
		Contact = 14,
		LockScreenCall = 15,
		VoiceCommand = 16,
		LockScreen = 17,
		PickerReturned = 1000,
		WalletAction = 1001,
		PickFileContinuation = 1002,
		PickSaveFileContinuation = 1003,
		PickFolderContinuation = 1004,
		WebAuthenticationBrokerContinuation = 1005,
		/// <summary>The same activation as <see cref="WebAuthenticationBrokerContinuation"/>, under the shorter name part of the code uses.</summary>
		WebAuthBrokerContinuation = WebAuthenticationBrokerContinuation,
	}
}
