/*
 * Fluent extensions that record secondary-tile, tile-notification and badge settings as named
 * properties on the builder's Parent ITileTypeBuilder. Each one calls AddProperty with a fixed key
 * and returns the same builder for chaining. Nothing is applied to a tile here: the values are
 * only stored under their keys for later reads of the parent's properties. Keys must match exactly
 * what those readers expect, and what a repeated key does depends on AddProperty.
 */
using System;
using velneNex.Umbrella.Utilities.Tiles;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Managers;
using Windows.UI;
using Windows.UI.Notifications;
using Windows.UI.StartScreen;

using TileNotificationBuilder = velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout.WinRTTileNotificationBuilder;
namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Provide extensions to the tile builder.
	/// </summary>
	public static class WinRTTileBuilderExtensions
	{
        /// <summary>
        /// Specify the Secondary Tile Argument.
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="arguments"></param>
        /// <returns>Win RT builder.</returns>
        public static IWinRTTileBuilder SecondaryTileArguments(this IWinRTTileBuilder builder, string arguments)
        {
            // The arguments string is stored as given, with no check for null or empty.
            builder.Parent.AddProperty("SecondaryTile.Arguments", arguments);
            return builder;
        }

        /// <summary>
        /// Secondary Tile BackgroundColor
        /// </summary>
        ///<param name="builder">This Win RT Builder.</param>
        /// <param name="color">The Color.</param>
        /// <returns>The Win RT Builder.</returns>
        public static IWinRTTileBuilder SecondaryTileBackgroundColor(this IWinRTTileBuilder builder, Color color)
        {
            // Color is a value type, so the stored entry is the value passed at this call.
            builder.Parent.AddProperty("SecondaryTile.BackgroundColor", color);
            return builder;
        }

        /// <summary>
        /// Secondary Tile DisplayName
        /// </summary>
        /// <param name="builder">The builder.</param>
        /// <param name="displayName">The display name.</param>
        /// <returns>The default tile builder</returns>
        public static IWinRTTileBuilder SecondaryTileDisplayName(this IWinRTTileBuilder builder, string displayName)
        {
            builder.Parent.AddProperty("SecondaryTile.DisplayName", displayName);
            return builder;
        }

        /// <summary>
        /// SecondaryTile ForegroundText
        /// </summary>
        /// <param name="builder">The WinRTTile Builder.</param>
        /// <param name="foregroundText">The ForegroundText.</param>
        /// <returns>The WinRT Tile Builder.</returns>
        public static IWinRTTileBuilder SecondaryTileForegroundText(this IWinRTTileBuilder builder, ForegroundText foregroundText)
        {
            // The ForegroundText value is stored as the enum value, not converted to text.
            builder.Parent.AddProperty("SecondaryTile.ForegroundText", foregroundText);
            return builder;
        }


        /// <summary>
        /// The logo Uri is not checked here. Any Uri, or null, is recorded.
        /// </summary>
        public static IWinRTTileBuilder SecondaryTileLogo(this IWinRTTileBuilder builder, Uri logo)
        {
            builder.Parent.AddProperty("SecondaryTile.Logo", logo);
            return builder;
        }

        /// <summary>
        /// Carries the same Legacy attribute as SecondaryTileOptions, but the value is recorded in
        /// the same way as the other settings.
        /// </summary>
        [Legacy("NV0043")]
        public static IWinRTTileBuilder SecondaryTileShortName(this IWinRTTileBuilder builder, string shortName)
        {
            builder.Parent.AddProperty("SecondaryTile.ShortName", shortName);
            return builder;
        }

        /// <summary>
        /// The tiny, small, wide and large logos each have their own key, so setting one leaves the
        /// others unset.
        /// </summary>
        public static IWinRTTileBuilder SecondaryTileTinyLogo(this IWinRTTileBuilder builder, Uri tinyLogo)
        {
            builder.Parent.AddProperty("SecondaryTile.TinyLogo", tinyLogo);
            return builder;
        }

        public static IWinRTTileBuilder SecondaryTileSmallLogo(this IWinRTTileBuilder builder, Uri smallLogo)
        {
            builder.Parent.AddProperty("SecondaryTile.SmallLogo", smallLogo);
            return builder;
        }

        /// <summary>
        /// TileOptions is stored as one value, so any combination of options must be passed in a
        /// single call.
        /// </summary>
        [Legacy("NV0043")]
        public static IWinRTTileBuilder SecondaryTileOptions(this IWinRTTileBuilder builder, TileOptions tileOptions)
        {
            builder.Parent.AddProperty("SecondaryTile.Options", tileOptions);
            return builder;
        }

        public static IWinRTTileBuilder SecondaryTileWideLogo(this IWinRTTileBuilder builder, Uri wideLogo)
        {
            builder.Parent.AddProperty("SecondaryTile.WideLogo", wideLogo);
            return builder;
        }

        public static IWinRTTileBuilder SecondaryTileLargeLogo(this IWinRTTileBuilder builder, Uri largeLogo)
        {
            builder.Parent.AddProperty("SecondaryTile.LargeLogo", largeLogo);
            return builder;
        }

        /// <summary>
        /// The lock-screen badge logo goes under its own key, separate from the display flag set
        /// below.
        /// </summary>
        public static IWinRTTileBuilder SecondaryTileLockScreenBadgeLogo(this IWinRTTileBuilder builder, Uri lockScreenBadgeLogo)
        {
            builder.Parent.AddProperty("SecondaryTile.LockScreenBadgeLogo", lockScreenBadgeLogo);
            return builder;
        }

        public static IWinRTTileBuilder SecondaryTileLockScreenDisplayBadgeAndTileText(this IWinRTTileBuilder builder, bool lockScreenDisplayBadgeAndTileText)
        {
            builder.Parent.AddProperty("SecondaryTile.LockScreenDisplayBadgeAndTileText", lockScreenDisplayBadgeAndTileText);
            return builder;
        }

        /// <summary>
        /// The "Tile." prefix marks this flag as tile-level, not one of the "SecondaryTile."
        /// properties.
        /// </summary>
        public static IWinRTTileBuilder SendNotifications(this IWinRTTileBuilder builder, bool sendNotifications)
        {
            builder.Parent.AddProperty("Tile.SendNotifications", sendNotifications);
            return builder;
        }

        /// <summary>
        /// The show-name flags for the logo, wide logo and large logo are three separate keys and
        /// are set independently.
        /// </summary>
        public static IWinRTTileBuilder SecondaryTileShowNameOnLogo(this IWinRTTileBuilder builder, bool showNameOnLogo)
        {
            builder.Parent.AddProperty("SecondaryTile.ShowNameOnLogo", showNameOnLogo);
            return builder;
        }

        public static IWinRTTileBuilder SecondaryTileShowNameOnWideLogo(this IWinRTTileBuilder builder, bool showNameOnWideLogo)
        {
            builder.Parent.AddProperty("SecondaryTile.ShowNameOnWideLogo", showNameOnWideLogo);
            return builder;
        }

        public static IWinRTTileBuilder SecondaryTileShowNameOnLargeLogo(this IWinRTTileBuilder builder, bool showNameOnLargeLogo)
        {
            builder.Parent.AddProperty("SecondaryTile.ShowNameOnLargeLogo", showNameOnLargeLogo);
            return builder;
        }

        /// <summary>
        /// Readers look up the value by the key "SecondaryTile.RoamingEnabled", not by this
        /// method's name.
        /// </summary>
        public static IWinRTTileBuilder SecondaryTileoamingEnabled(this IWinRTTileBuilder builder, bool roamingEnabled)
        {
            builder.Parent.AddProperty("SecondaryTile.RoamingEnabled", roamingEnabled);
            return builder;
        }

        /// <summary>
        /// The "TileNotifications." prefix is shared by all notifications. This differs from the
        /// numbered "n_TileNotification." keys that WinRTTileNotificationBuilderExtensions writes
        /// for each declared notification.
        /// </summary>
        public static IWinRTTileBuilder TileNotificationEnableNotificationQueue(this IWinRTTileBuilder builder, bool enableNotificationQueue)
        {
            builder.Parent.AddProperty("TileNotifications.EnableNotificationQueue", enableNotificationQueue);
            return builder;
        }

        /// <summary>
        /// Only a flag is recorded here. Existing notifications are not cleared by this call.
        /// </summary>
        public static IWinRTTileBuilder TileNotificationClearNotifications(this IWinRTTileBuilder builder, bool clearNotifications)
        {
            builder.Parent.AddProperty("TileNotifications.ClearNotifications", clearNotifications);
            return builder;
        }

        /// <summary>
        /// Uses a TileProperties constant instead of a literal, as DeclareBadgeNotification does
        /// for the badge layout, so the key is spelled in one shared place.
        /// </summary>
        public static IWinRTTileBuilder BadgeNotificationClear(this IWinRTTileBuilder builder, bool clear)
        {
            builder.Parent.AddProperty(TileProperties.BadgeNotificationClear, clear);
            return builder;
        }

        /// <summary>
        /// A tile-level badge flag kept apart from Tile.SendNotifications, so tile and badge
        /// sending can be set independently.
        /// </summary>
        public static IWinRTTileBuilder SendBadgeNotifications(this IWinRTTileBuilder builder, bool sendBadgeNotification)
        {
            builder.Parent.AddProperty(TileProperties.TileSendBadgeNotifications, sendBadgeNotification);
            return builder;
        }
	}


}
