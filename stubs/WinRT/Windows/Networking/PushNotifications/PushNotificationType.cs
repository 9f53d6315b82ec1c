// Part of the stand-in for the Windows Runtime.
namespace Windows.Networking.PushNotifications
{
	public enum PushNotificationType
	{
		Toast = 0,
		Tile = 1,
		Badge = 2,
		Raw = 3,
	}
}
