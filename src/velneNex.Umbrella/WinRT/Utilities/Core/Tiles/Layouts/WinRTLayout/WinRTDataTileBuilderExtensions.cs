/*
 * Fluent extension methods that attach data-driven properties to a tile definition. Source,
 * CreationSource and UpdateSource register where the tile's data comes from, tagged with no mode,
 * the creating mode or the updating mode. Every other method registers a named property on
 * builder.TypeBuilder as a factory. When invoked, that factory runs the builder's data through a
 * caller-supplied getter and boxes the result to object via WrapSource. Each property comes as a
 * pair of overloads, one for a getter returning an async value and one for a plain value, and both
 * overloads of a pair write the same key. Every method returns the builder it was given, so calls
 * can be chained.
 */
using System;
using System.Linq;
using Windows.Storage;
using Windows.UI;
using Windows.UI.StartScreen;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Utilities.Tiles;
using TileOptions = Windows.UI.StartScreen.TileOptions;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Simplified definition methods for winRT tiles.
	/// </summary>
	public static class WinRTDataTileBuilderExtensions
	{
		/// <summary>
		/// Async-getter form: SelectValue is handed a getter that yields an
		/// IAsyncValue&lt;TSource&gt; for each data item, and each result is then cast to object.
		/// That way every property factory returns the same IAsyncValue&lt;object&gt; type whatever
		/// TSource is, whether string, Color, Uri[] or bool.
		/// </summary>
		private static IAsyncValue<object> WrapSource<TData, TSource>(IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<TSource>> valueGetter) where TData : class
		{
			// builder.SourceValue is read when this method runs, not when a property is
			// registered, so the result follows whichever source the builder holds at that moment.
			return
				builder.SourceValue.SelectValue(valueGetter)
					.Select(o => (object)o)
					.AsAsyncValue();
		}

		/// <summary>
		/// Plain-getter form: Select applies the getter directly to each data value. The public
		/// Func&lt;TData, T&gt; overloads route here, and for a value type such as bool or Color
		/// the (object) cast boxes it.
		/// </summary>
		private static IAsyncValue<object> WrapSource<TData, TSource>(IWinRTDataTileBuilder<TData> builder, Func<TData, TSource> valueGetter) where TData : class
		{
			return
				builder.SourceValue.Select(valueGetter)
					.Select(o => (object)o)
					.AsAsyncValue();
		}

		#region General Properties

		/// <summary>
		/// Registers the data source with a null building mode, whereas CreationSource and
		/// UpdateSource tag it with TileBuildingMode.Creating or TileBuildingMode.Updating. What a
		/// null mode means is decided inside SetSource.
		/// </summary>
		public static IWinRTDataTileBuilder<TData> Source<TData>(this IWinRTDataTileBuilder<TData> builder, Func<IAsyncValue<TData>> dataSource) where TData : class
		{
			// dataSource is passed on as a factory and is not invoked here, so no data is fetched
			// by this call.
			builder.SetSource(null, dataSource);

			// Returning the same builder instance is what lets the calls chain.
			return builder;
		}

		public static IWinRTDataTileBuilder<TData> CreationSource<TData>(this IWinRTDataTileBuilder<TData> builder, Func<IAsyncValue<TData>> dataSource) where TData : class
		{
			builder.SetSource(TileBuildingMode.Creating, dataSource);

			return builder;
		}

		/// <summary>
		/// Synchronous overload: AsyncValue.DeferredStart wraps the plain getter on
		/// Schedulers.Default so that it fits the Func&lt;IAsyncValue&lt;TData&gt;&gt; that
		/// SetSource takes. The lambda builds a new deferred value each time the factory it forms
		/// is invoked.
		/// </summary>
		public static IWinRTDataTileBuilder<TData> CreationSource<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData> dataSource) where TData : class
		{
			builder.SetSource(TileBuildingMode.Creating, () => AsyncValue.DeferredStart(dataSource, Schedulers.Default));

			return builder;
		}

		/// <summary>
		/// Same as the async CreationSource, except that the source is tagged with
		/// TileBuildingMode.Updating instead of Creating.
		/// </summary>
		public static IWinRTDataTileBuilder<TData> UpdateSource<TData>(this IWinRTDataTileBuilder<TData> builder, Func<IAsyncValue<TData>> dataSource) where TData : class
		{
			builder.SetSource(TileBuildingMode.Updating, dataSource);

			return builder;
		}


        #endregion

        #region WinRTTile Properties

        /// <summary>
        /// Registers key SecondaryTile.Arguments with a factory rather than a value. The lambda
        /// defers WrapSource, and with it the read of builder.SourceValue, until the factory is
        /// invoked, so a source set after this call is still seen if the factory runs later.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SecondaryTileArguments<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<string>> arguments) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.Arguments", () => WrapSource(builder, arguments));

            return builder;
        }

        /// <summary>
        /// Writes the same key as the async overload above. What a second registration of one key
        /// does is up to AddProperty.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SecondaryTileArguments<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, string> arguments) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.Arguments", () => WrapSource(builder, arguments));

            return builder;
        }

        /// <summary>
        /// Color is a value type, so the object cast in WrapSource boxes each Windows.UI.Color the
        /// getter produces.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SecondaryTileBackgroundColor<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<Color>> color) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.BackgroundColor", () => WrapSource(builder, color));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileBackgroundColor<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, Color> color) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.BackgroundColor", () => WrapSource(builder, color));

            return builder;
        }

        /// <summary>
        /// DisplayName follows the same deferred-factory pattern; only the key and the getter's
        /// type differ from the setters above.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SecondaryTileDisplayName<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<string>> displayName) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.DisplayName", () => WrapSource(builder, displayName));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileDisplayName<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, string> displayName) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.DisplayName", () => WrapSource(builder, displayName));

            return builder;
        }

        /// <summary>
        /// ForegroundText is the Windows.UI.StartScreen enum and is boxed by WrapSource like the
        /// other value types.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SecondaryTileForegroundText<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<ForegroundText>> foregroundText) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.ForegroundText", () => WrapSource(builder, foregroundText));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileForegroundText<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, ForegroundText> foregroundText) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.ForegroundText", () => WrapSource(builder, foregroundText));

            return builder;
        }

        /// <summary>
        /// The Uri-valued logo setters, Logo, TinyLogo, SmallLogo, WideLogo and LargeLogo, all work
        /// this way and differ only in the key they write.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SecondaryTileLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<Uri>> logo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.Logo", () => WrapSource(builder, logo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, Uri> logo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.Logo", () => WrapSource(builder, logo));

            return builder;
        }

        [Legacy("NV0043")]
        public static IWinRTDataTileBuilder<TData> SecondaryTileShortName<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<string>> shortName) where TData : class
        {
            // ShortName is stored as a string property under its own key, separate from
            // SecondaryTile.DisplayName.
            builder.TypeBuilder.AddProperty("SecondaryTile.ShortName", () => WrapSource(builder, shortName));

            return builder;
        }

        [Legacy("NV0043")]
        public static IWinRTDataTileBuilder<TData> SecondaryTileShortName<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, string> shortName) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.ShortName", () => WrapSource(builder, shortName));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileTinyLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<Uri>> tinyLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.TinyLogo", () => WrapSource(builder, tinyLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileTinyLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, Uri> tinyLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.TinyLogo", () => WrapSource(builder, tinyLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileSmallLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<Uri>> smallLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.SmallLogo", () => WrapSource(builder, smallLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileSmallLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, Uri> smallLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.SmallLogo", () => WrapSource(builder, smallLogo));

            return builder;
        }

        /// <summary>
        /// TileOptions here resolves to Windows.UI.StartScreen.TileOptions through the alias at the
        /// top of the file. The alias fixes which TileOptions type the getter must return.
        /// </summary>
        [Legacy("NV0043")]
        public static IWinRTDataTileBuilder<TData> SecondaryTileOptions<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<TileOptions>> tileOptions) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.Options", () => WrapSource(builder, tileOptions));

            return builder;
        }

        [Legacy("NV0043")]
        public static IWinRTDataTileBuilder<TData> SecondaryTileOptions<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, TileOptions> tileOptions) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.Options", () => WrapSource(builder, tileOptions));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileWideLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<Uri>> wideLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.WideLogo", () => WrapSource(builder, wideLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileWideLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, Uri> wideLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.WideLogo", () => WrapSource(builder, wideLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileLargeLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<Uri>> largeLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.LargeLogo", () => WrapSource(builder, largeLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileLargeLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, Uri> largeLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.LargeLogo", () => WrapSource(builder, largeLogo));

            return builder;
        }

        #endregion

        #region WinRTTile Notification Properties

        /// <summary>
        /// Uses the Tile. prefix rather than SecondaryTile., so this flag sits in a different key
        /// family from the secondary tile settings.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SendNotifications<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<bool>> sendNotifications) where TData : class
        {
            builder.TypeBuilder.AddProperty("Tile.SendNotifications", () => WrapSource(builder, sendNotifications));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SendNotifications<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, bool> sendNotifications) where TData : class
        {
            builder.TypeBuilder.AddProperty("Tile.SendNotifications", () => WrapSource(builder, sendNotifications));

            return builder;
        }

        /// <summary>
        /// ShowNameOnLogo, ShowNameOnWideLogo and ShowNameOnLargeLogo are three independent bool
        /// keys, and setting one does not touch the others.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SecondaryTileShowNameOnLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<bool>> showNameOnLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.ShowNameOnLogo", () => WrapSource(builder, showNameOnLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileShowNameOnLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, bool> showNameOnLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.ShowNameOnLogo", () => WrapSource(builder, showNameOnLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileShowNameOnWideLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<bool>> showNameOnWideLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.ShowNameOnWideLogo", () => WrapSource(builder, showNameOnWideLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileShowNameOnWideLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, bool> showNameOnWideLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.ShowNameOnWideLogo", () => WrapSource(builder, showNameOnWideLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileShowNameOnLargeLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<bool>> showNameOnLargeLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.ShowNameOnLargeLogo", () => WrapSource(builder, showNameOnLargeLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileShowNameOnLargeLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, bool> showNameOnLargeLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.ShowNameOnLargeLogo", () => WrapSource(builder, showNameOnLargeLogo));

            return builder;
        }

        /// <summary>
        /// RoamingEnabled is a bool like the ShowName flags, and its plain overload boxes the bool
        /// in WrapSource.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SecondaryTileRoamingEnabled<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<bool>> roamingEnabled) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.RoamingEnabled", () => WrapSource(builder, roamingEnabled));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileRoamingEnabled<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, bool> roamingEnabled) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.RoamingEnabled", () => WrapSource(builder, roamingEnabled));

            return builder;
        }

        /// <summary>
        /// Unlike the single-Uri logo setters, this one takes a Uri array. The array reference
        /// itself becomes the boxed property value.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SecondaryTileLockScreenBadgeLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<Uri[]>> lockScreenBadgeLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.LockScreenBadgeLogo", () => WrapSource(builder, lockScreenBadgeLogo));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileLockScreenBadgeLogo<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, Uri[]> lockScreenBadgeLogo) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.LockScreenBadgeLogo", () => WrapSource(builder, lockScreenBadgeLogo));

            return builder;
        }

        /// <summary>
        /// The bool for LockScreenDisplayBadgeAndTileText is kept under its own key, apart from the
        /// LockScreenBadgeLogo array.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> SecondaryTileLockScreenDisplayBadgeAndTileText<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<bool>> lockScreenDisplayBadgeAndTileText) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.LockScreenDisplayBadgeAndTileText", () => WrapSource(builder, lockScreenDisplayBadgeAndTileText));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> SecondaryTileLockScreenDisplayBadgeAndTileText<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, bool> lockScreenDisplayBadgeAndTileText) where TData : class
        {
            builder.TypeBuilder.AddProperty("SecondaryTile.LockScreenDisplayBadgeAndTileText", () => WrapSource(builder, lockScreenDisplayBadgeAndTileText));

            return builder;
        }

        #endregion

        #region WinRTTitle Badge Properties

        /// <summary>
        /// The TileNotifications. prefix groups the notification-queue settings. These keys carry
        /// no notification index, unlike the per-notification keys written by
        /// WinRTDataTileNotificationBuilderExtensions.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> TileNotificationEnableNotificationQueue<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<bool>> enableNotificationQueue) where TData : class
        {
            builder.TypeBuilder.AddProperty("TileNotifications.EnableNotificationQueue", () => WrapSource(builder, enableNotificationQueue));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> TileNotificationEnableNotificationQueue<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, bool> enableNotificationQueue) where TData : class
        {
            builder.TypeBuilder.AddProperty("TileNotifications.EnableNotificationQueue", () => WrapSource(builder, enableNotificationQueue));

            return builder;
        }

        /// <summary>
        /// Like every setter in this file, this method itself only registers the factory under its
        /// key.
        /// </summary>
        public static IWinRTDataTileBuilder<TData> TileNotificationClearNotifications<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, IAsyncValue<bool>> clearNotifications) where TData : class
        {
            builder.TypeBuilder.AddProperty("TileNotifications.ClearNotifications", () => WrapSource(builder, clearNotifications));

            return builder;
        }

        public static IWinRTDataTileBuilder<TData> TileNotificationClearNotifications<TData>(this IWinRTDataTileBuilder<TData> builder, Func<TData, bool> clearNotifications) where TData : class
        {
            builder.TypeBuilder.AddProperty("TileNotifications.ClearNotifications", () => WrapSource(builder, clearNotifications));

            return builder;
        }

        #endregion
    }
}
