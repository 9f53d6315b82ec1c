using velneNex.Umbrella.Utilities.Tiles;
using Windows.UI.Notifications;
namespace velneNex.Umbrella.WinRT.Utilities.Core.Managers
{
	/// <summary>
	/// An abstraction to provide dynamically a badge notification
	/// </summary>
    public interface IWinRTBadgeNotificationProvider
    {
		/// <summary>
		/// Provides an instance of <see cref="BadgeNotification"/> based on a tile definition.
		/// </summary>
		/// <param name="def">Specifies the tile definition.</param>
		BadgeNotification GetBadgeNotificationFromLayout(ITileDefinition def);
    }
}
