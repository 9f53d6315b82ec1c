// Part of the stand-in for the Windows Runtime.
namespace Windows.ApplicationModel.Activation
{
	/// <summary>A share-target activation: the stand-in's host makes none.</summary>
	public sealed class ShareTargetActivatedEventArgs : IActivatedEventArgs
	{
		private ShareTargetActivatedEventArgs()
		{
		}

		public ActivationKind Kind => ActivationKind.ShareTarget;

		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; }
	}
}
