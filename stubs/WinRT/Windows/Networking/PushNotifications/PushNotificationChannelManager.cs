// Part of the stand-in for the Windows Runtime.
using System;
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.Foundation;

namespace Windows.Networking.PushNotifications
{
	/// <summary>
	/// Asks the push service for a channel. This machine has no push service: the request fails, as it does on a
	/// device that cannot reach the service.
	/// </summary>
	public static class PushNotificationChannelManager
	{
		/// <summary>The HRESULT of WPN_E_CLOUD_INCAPABLE: the notification platform cannot reach the cloud.</summary>
		private const int CloudIncapable = unchecked((int)0x880403E9);

		public static IAsyncOperation<PushNotificationChannel> CreatePushNotificationChannelForApplicationAsync()
			=> AsyncInfo.FromException<PushNotificationChannel>(
				new InvalidOperationException("No push notification service is available on this machine.") { HResult = CloudIncapable });
	}
}
