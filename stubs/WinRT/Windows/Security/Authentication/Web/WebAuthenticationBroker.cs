// Part of the stand-in for the Windows Runtime.
using System;
using Windows.ApplicationModel.Activation;
using Windows.Foundation.Collections;
using Windows.UI.Xaml;

namespace Windows.Security.Authentication.Web
{
	/// <summary>
	/// Web sign-in. On the phone the broker shows the sign-in page and then activates the app again with the result.
	/// This machine has no user to sign in: the app is always activated with the result that the user cancelled.
	/// </summary>
	public static class WebAuthenticationBroker
	{
		private static readonly Uri CallbackUri = new Uri("ms-app://s-1-15-2-0-0-0-0-0-0-0/");

		/// <summary>The URI a sign-in page redirects to when it is done, for this app.</summary>
		public static Uri GetCurrentApplicationCallbackUri() => CallbackUri;

		public static void AuthenticateAndContinue(Uri requestUri) => AuthenticateAndContinue(requestUri, null, null, WebAuthenticationOptions.None);

		public static void AuthenticateAndContinue(Uri requestUri, Uri callbackUri) => AuthenticateAndContinue(requestUri, callbackUri, null, WebAuthenticationOptions.None);

		public static void AuthenticateAndContinue(Uri requestUri, Uri callbackUri, ValueSet continuationData, WebAuthenticationOptions options)
		{
			if (requestUri == null) throw new ArgumentNullException(nameof(requestUri));
			Continue(new WebAuthenticationResult(WebAuthenticationStatus.UserCancel, string.Empty, 0), continuationData ?? new ValueSet());
		}

		/// <summary>Activates the running app with the result, as the phone does when the broker closes.</summary>
		private static void Continue(WebAuthenticationResult result, ValueSet continuationData)
		{
			if (Application.Current == null || Window.Current == null) return;
			Application.ActivateFromHost(new WebAuthenticationBrokerContinuationEventArgs(result, continuationData, ApplicationExecutionState.Running));
		}
	}
}
