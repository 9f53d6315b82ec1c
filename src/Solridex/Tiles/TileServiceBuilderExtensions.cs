/*
 * Registers the application's main live tile on a tile service builder. It turns on notifications
 * with clearing and the notification queue, and attaches the last-read-book notifications declared
 * in the tile builder extensions.
 */
using CommonServiceLocator;
using velneNex.Umbrella.Utilities.Tiles;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout;

namespace Solridex.Tiles
{
	public static class TileServiceBuilderExtensions
	{
		public static ITileServiceBuilder DeclareMainTile(this ITileServiceBuilder tileServiceBuilder, IServiceLocator serviceLocator)
		{
            // The tile is named "MainTile". serviceLocator is passed through so services can be
            // resolved when notification data is fetched.
            return tileServiceBuilder.DeclareMetroTile(
                "MainTile",
                tileBuilder => tileBuilder
                    .SendNotifications(true)
                    .TileNotificationClearNotifications(true)
                    .TileNotificationEnableNotificationQueue(true)
                    .DeclareMainTileNotification(serviceLocator)
                );
		}
	}
}
