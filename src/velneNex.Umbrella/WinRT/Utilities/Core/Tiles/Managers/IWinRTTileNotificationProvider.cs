using System.Collections.Generic;
using System.Linq;
using Windows.UI.Notifications;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Managers
{
	/// <summary>
	/// Allows to compute a Tile Notification.
	/// </summary>
	public interface IWinRTTileNotificationProvider
	{
		/// <summary>
		/// Computes a Tile Notification from a set of tile definitions.
		/// </summary>
		/// <param name="defaultDef">
		/// The mandatory definition of the tile.
		/// </param>
		/// <param name="alternateDef">
		/// The optional alternate parameters.
		/// </param>
		/// <returns>
		/// A notification for a tile.
		/// </returns>
		TileNotification GetTileNotificationFromLayout(
			IDictionary<string, object> defaultDef, params IDictionary<string, object>[] alternateDef);
	}
}
