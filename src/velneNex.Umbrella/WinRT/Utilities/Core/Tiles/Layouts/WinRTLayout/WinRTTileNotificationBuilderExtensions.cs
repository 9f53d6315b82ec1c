using System;
using velneNex.Umbrella.Utilities.Tiles;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Extensions for the Tile Notifications Builder.
	/// </summary>
	public static class WinRTTileNotificationBuilderExtensions
	{
		/// <summary>
		/// Set the TileNotification WithBranding property.
		/// </summary>
		/// <param name="withBranding"></param>
		/// <returns></returns>
		public static IWinRTTileNotificationBuilder TileNotificationWithBranding(this IWinRTTileNotificationBuilder builder, bool withBranding)
		{
			// Every per-notification key is the index followed by "_TileNotification." and the
			// setting name, for example "2_TileNotification.WithBranding".
			builder.Parent.Parent.AddProperty(builder.NotificationIndex + "_TileNotification.WithBranding", withBranding);
			return builder;
		}

		///<summary>
		/// Set the TileNotification BrandingType property.
		/// </summary>
		/// <param name="brandingType"></param>
		/// <returns></returns>
		public static IWinRTTileNotificationBuilder TileNotificationWithBranding(this IWinRTTileNotificationBuilder builder, TileBrandingType brandingType)
		{
			// This overload shares its name with the bool version but writes a different key,
			// BrandingType rather than WithBranding.
			builder.Parent.Parent.AddProperty(builder.NotificationIndex + "_TileNotification.BrandingType", brandingType);
			return builder;
		}

		/// <summary>
		/// Tile notification tag.
		/// </summary>
		/// <param name="notificationTag">The notification tag.</param>
		/// <returns>The default tile builder</returns>
		public static IWinRTTileNotificationBuilder TileNotificationTag(this IWinRTTileNotificationBuilder builder, string notificationTag)
		{
			builder.Parent.Parent.AddProperty(builder.NotificationIndex + "_TileNotification.NotificationTag", notificationTag);
			return builder;
		}

		/// <summary>
		/// Sets the text.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="text">The text.</param>
		/// <returns></returns>
		public static IWinRTTileNotificationBuilder TileNotificationText(this IWinRTTileNotificationBuilder builder, string[] text)
		{
			// The array is stored as given, without copying or checking its length.
			builder.Parent.Parent.AddProperty(builder.NotificationIndex + "_TileNotification.Text", text);
			return builder;
		}

		/// <summary>
		/// Sets the images.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="tileImage">The images.</param>
		/// <returns></returns>
		public static IWinRTTileNotificationBuilder TileNotificationImage(this IWinRTTileNotificationBuilder builder, Uri[] tileImage)
		{
			// The image Uris are stored as given, in the same way as the text array.
			builder.Parent.Parent.AddProperty(builder.NotificationIndex + "_TileNotification.TileImage", tileImage);
			return builder;
		}

		/// <summary>
		/// Sets the expiration time.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="dateTimeOffset">The expiration time.</param>
		/// <returns></returns>
		public static IWinRTTileNotificationBuilder TileNotificationExpirationTime(this IWinRTTileNotificationBuilder builder, DateTimeOffset dateTimeOffset)
		{
			// The expiration time is stored under this notification's own index, so each
			// notification can expire separately.
			builder.Parent.Parent.AddProperty(builder.NotificationIndex + "_TileNotification.ExpirationTime", dateTimeOffset);
			return builder;
		}
	}

}
