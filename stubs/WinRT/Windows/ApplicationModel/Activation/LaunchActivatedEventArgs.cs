// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.ApplicationModel.Activation
{
	/// <summary>What a normal launch (from the start screen or a tile) hands the app.</summary>
	public sealed class LaunchActivatedEventArgs : IActivatedEventArgs
	{
		internal LaunchActivatedEventArgs(string arguments, ApplicationExecutionState previousExecutionState)
		{
			Arguments = arguments ?? string.Empty;
			PreviousExecutionState = previousExecutionState;
		}

		public string Arguments { get; }

		public string TileId { get; } = "App";

		public ActivationKind Kind => ActivationKind.Launch;

		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; } = new SplashScreen();
	}
}
