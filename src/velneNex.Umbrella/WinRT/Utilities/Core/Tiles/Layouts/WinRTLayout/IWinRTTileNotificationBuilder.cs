namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Represents the essentials methods to build tile notifications.
	/// </summary>
	public interface IWinRTTileNotificationBuilder
	{
		/// <summary>
		/// Gets the parent builder.
		/// </summary>
		IWinRTTileBuilder Parent { get; }

		/// <summary>
		/// Gets the tile source builder.
		/// </summary>
		velneNex.Umbrella.Utilities.Tiles.ITileTypeBuilder TypeBuilder { get; }

		/// <summary>
		/// Gets the index of the notification.
		/// </summary>
		int NotificationIndex { get; }
	}
}
