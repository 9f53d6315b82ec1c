// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.PushNotifications
{
	/// <summary>A notification delivered to a channel.</summary>
	public sealed class PushNotificationReceivedEventArgs
	{
		internal PushNotificationReceivedEventArgs(PushNotificationType notificationType, RawNotification rawNotification)
		{
			NotificationType = notificationType;
			RawNotification = rawNotification;
		}

		public PushNotificationType NotificationType { get; }
		public RawNotification RawNotification { get; }
	}
}
