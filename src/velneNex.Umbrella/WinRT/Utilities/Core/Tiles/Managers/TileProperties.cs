/*
 * Holds the string keys under which tile, secondary tile, tile notification and badge notification
 * settings are read from a tile definition, along with a main-tile name. The badge provider reads
 * its layout, number and glyph with these keys through GetProperty and FindProperty, so a key's
 * text must match the text used when the definition was built. Every string here is distinct,
 * which keeps one setting from overwriting another in the same definition.
 */
namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Managers
{
    using Windows.Data.Xml.Dom;
    using Windows.UI.Notifications;
    using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Phone.Utilities.Core.Tiles.Extensions;
    using velneNex.Umbrella.Utilities.Tiles;

    /// <summary>
    /// Names are grouped by the kind of tile they configure, and changing a value's text breaks any
    /// definition built with the old text.
    /// </summary>
    public static class TileProperties
    {
        #region Common Properties
        public const string LayoutName = "Tile.Layout";

        // Main Tile Constant
        public const string MainTile = "MainTile";

        public const string TileId = "Tile.TileId";

        public const string TileSendNotifications = "Tile.SendNotifications";
        #endregion

        #region Secondary Tile Properties
        public const string SecondaryTileShortName = "SecondaryTile.ShortName";

        public const string SecondaryTileDisplayName = "SecondaryTile.DisplayName";

        public const string SecondaryTileArguments = "SecondaryTile.Arguments";

        public const string SecondaryTileOptions = "SecondaryTile.Options";

        public const string SecondaryTileLogo = "SecondaryTile.Logo";

        public const string SecondaryTileBackgroundColor = "SecondaryTile.BackgroundColor";

        public const string SecondaryTileForegroundText = "SecondaryTile.ForegroundText";

        public const string SecondaryTileTinyLogo = "SecondaryTile.TinyLogo";

        public const string SecondaryTileSmallLogo = "SecondaryTile.SmallLogo";

        public const string SecondaryTileWideLogo = "SecondaryTile.WideLogo";

        public const string SecondaryTileLargeLogo = "SecondaryTile.LargeLogo";

        public const string SecondaryTileLockScreenBadgeLogo = "SecondaryTile.LockScreenBadgeLogo";

        public const string SecondaryTileShowNameOnLogo = "SecondaryTile.ShowNameOnLogo";

        public const string SecondaryTileShowNameOnWideLogo = "SecondaryTile.ShowNameOnWideLogo";

        public const string SecondaryTileShowNameOnLargeLogo = "SecondaryTile.ShowNameOnLargeLogo";

        public const string SecondaryTileRoamingEnabled = "SecondaryTile.RoamingEnabled";

        public const string SecondaryTileLockScreenDisplayBadgeAndTileText = "SecondaryTile.LockScreenDisplayBadgeAndTileText";

        #endregion

        #region Tile Notification properties
        public const string TileNotificationLayout = "TileNotification.Layout";

        #region Tile notification queue
        /// <summary>
        /// Unlike its neighbours, this key has no dotted group prefix, so callers must use it
        /// exactly as written.
        /// </summary>
        public const string NotificationsCount = "NotificationsCount";

        public const string TileNotificationsEnableNotificationQueue = "TileNotifications.EnableNotificationQueue";

        public const string TileNotificationsClearNotifications = "TileNotifications.ClearNotifications";
        #endregion

        public const string TileNotificationWithBranding = "TileNotification.WithBranding";

        public const string TileNotificationBrandingType = "TileNotification.BrandingType";

        public const string TileNotificationTag = "TileNotification.NotificationTag";

        public const string TileNotificationText = "TileNotification.Text";

        public const string TileNotificationImage = "TileNotification.TileImage";

        public const string TileNotificationIsFromAsyncData = "TileNotification.IsFromAsyncData";

        public const string TileNotificationExpirationTime = "TileNotification.ExpirationTime";
        #endregion

        #region Badge Notification properties
        /// <summary>
        /// The badge keys are static fields rather than constants, so other assemblies read their
        /// values at run time instead of compiling the text in. This key holds a nullable int that
        /// becomes the badge number.
        /// </summary>
        public static string BadgeNotificationValue = "BadgeNotification.Value";

        /// <summary>
        /// The prefix is BadgeGlyphNotification, not BadgeNotification. When this glyph is set, it
        /// replaces any number given under BadgeNotificationValue.
        /// </summary>
        public static string BadgeNotificationGlyphValue = "BadgeGlyphNotification.Value";

        public static string BadgeNotificationClear = "BadgeNotification.Clear";

        public static string TileSendBadgeNotifications = "BadgeNotification.Update";

        /// <summary>
        /// Holds the BadgeTemplateType read through GetProperty, which picks the template XML that
        /// the badge value is written into.
        /// </summary>
        public static string BadgeNotificationLayout = "BadgeNotification.Layout";

        public static string BadgeNotificationIsFromAsyncData = "BadgeNotification.IsFromAsyncData";
        #endregion
    }
}
