// Part of the stand-in for the Windows Runtime.
using System;

namespace Windows.ApplicationModel.Activation
{
	/// <summary>
	/// Language is fixed at en-US here; Windows gives the user's input language.
	/// </summary>
	public sealed class SearchActivatedEventArgs : IActivatedEventArgs
	{
		private SearchActivatedEventArgs()
		{
		}

		public string Language { get; } = "en-US";

		public ActivationKind Kind => ActivationKind.Search;

		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; } = new SplashScreen();
	}
}
