// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation.Collections;
using Windows.Security.Authentication.Web;

namespace Windows.ApplicationModel.Activation
{
	/// <summary>A sign-in started with WebAuthenticationBroker.AuthenticateAndContinue came back with its result.</summary>
	public sealed class WebAuthenticationBrokerContinuationEventArgs : IContinuationActivatedEventArgs
	{
		internal WebAuthenticationBrokerContinuationEventArgs(WebAuthenticationResult result, ValueSet continuationData, ApplicationExecutionState previousExecutionState)
		{
			WebAuthenticationResult = result;
			ContinuationData = continuationData ?? new ValueSet();
			PreviousExecutionState = previousExecutionState;
		}

		public WebAuthenticationResult WebAuthenticationResult { get; }

		public ValueSet ContinuationData { get; }

		public ActivationKind Kind => ActivationKind.WebAuthenticationBrokerContinuation;

		public ApplicationExecutionState PreviousExecutionState { get; }

		public SplashScreen SplashScreen { get; } = new SplashScreen();
	}
}
