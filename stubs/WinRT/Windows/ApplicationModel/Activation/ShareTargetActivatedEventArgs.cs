// Part of the stand-in for the Windows Runtime.
using System;
using Windows.ApplicationModel.DataTransfer.ShareTarget;

namespace Windows.ApplicationModel.Activation
{
	public sealed class ShareTargetActivatedEventArgs : IActivatedEventArgs
	{
		internal ShareTargetActivatedEventArgs(ShareOperation shareOperation, ApplicationExecutionState previousExecutionState)
		{
			ShareOperation = shareOperation;
			PreviousExecutionState = previousExecutionState;
		}

		public ShareOperation ShareOperation { get; }

		public ActivationKind Kind => ActivationKind.ShareTarget;

		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; } = new SplashScreen();
	}
}
