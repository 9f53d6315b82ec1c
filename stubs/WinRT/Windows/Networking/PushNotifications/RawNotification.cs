// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.PushNotifications
{
	/// <summary>A push notification with app-defined content.</summary>
	public sealed class RawNotification
	{
		private RawNotification()
		{
		}

		public string Content { get; }
	}
}
