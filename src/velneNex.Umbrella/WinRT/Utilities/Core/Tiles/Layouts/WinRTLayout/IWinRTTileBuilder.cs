using System;
using Windows.UI.Notifications;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Represents a teal builder defining the aggregated local and push notifications.
	/// </summary>
	public interface IWinRTTileBuilder
	{
		/// <summary>
		/// Gets the type builder of the tile.
		/// </summary>
		velneNex.Umbrella.Utilities.Tiles.ITileTypeBuilder Parent { get; }

		/// <summary>
		/// Declares a notification.
		/// </summary>
		/// <param name="tileNotificationTemplateType">Specifies the template type for the notification.</param>
		/// <param name="tnb">A delegate constructing the content of the notification.</param>
		IWinRTTileBuilder DeclareNotification(TileTemplateType tileNotificationTemplateType, Func<IWinRTTileNotificationBuilder, IWinRTTileNotificationBuilder> tnb);

		/// <summary>
		/// Declares a badge notification.
		/// </summary>
		/// <param name="badgeTemplateType">Specifies the template type for the notification.</param>
		/// <param name="bnb">A delegate constructing the content of the notification.</param>
		IWinRTTileBuilder DeclareBadgeNotification(BadgeTemplateType badgeTemplateType, Func<IWinRTBadgeNotificationBuilder, IWinRTBadgeNotificationBuilder> bnb);
	}
}
