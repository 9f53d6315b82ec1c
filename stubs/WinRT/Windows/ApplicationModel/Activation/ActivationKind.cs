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
		FileOpenPicker = 5,
		FileSavePicker = 6,
		CachedFileUpdater = 7,
		PickFileContinuation = 1002,
		WebAuthenticationBrokerContinuation = 1005,
		/// <summary>The same activation as <see cref="WebAuthenticationBrokerContinuation"/>, under the shorter name part of the code uses.</summary>
		WebAuthBrokerContinuation = WebAuthenticationBrokerContinuation,
	}
}
