// Part of the stand-in for the Windows Runtime.
using Windows.UI.Notifications;

namespace Windows.Networking.PushNotifications
{
	/// <summary>A notification delivered to a channel.</summary>
	public sealed class PushNotificationReceivedEventArgs
	{
		private PushNotificationReceivedEventArgs()
		{
		}

		public PushNotificationType NotificationType { get; }
		public RawNotification RawNotification { get; }
		public BadgeNotification BadgeNotification { get; }
		public TileNotification TileNotification { get; }
		public ToastNotification ToastNotification { get; }
	}
}
