// Part of the stand-in for the Windows Runtime.
using System;
using Windows.Foundation;

namespace Windows.Networking.PushNotifications
{
	/// <summary>A channel the push service delivers notifications to.</summary>
	public sealed class PushNotificationChannel
	{
		private PushNotificationChannel()
		{
		}

		public event TypedEventHandler<PushNotificationChannel, PushNotificationReceivedEventArgs> PushNotificationReceived;

		public string Uri { get; }

		public DateTimeOffset ExpirationTime { get; }
	}
}
