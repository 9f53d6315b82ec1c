/*
 * Lets a tile notification be described from asynchronously loaded data.
 * WinRTDataTileNotificationBuilder keeps the data source as a ReplayAsyncValue and caches the tile
 * type builder found two levels up its parent chain. The extension methods register properties on
 * that type builder, each as a factory that runs the source through a getter and boxes the result.
 * Per-notification keys are prefixed with the parent's NotificationIndex and an underscore, which
 * keeps notifications on one tile apart. The factories read SourceValue, which stays null until
 * Source is called.
 */
using System;
using System.Linq;
using velneNex.Umbrella.Concurrency;
using velneNex.Umbrella.Observables;
using velneNex.Umbrella.Utilities.Tiles;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Builder for defining a tile notification from data.
	/// </summary>
	public class WinRTDataTileNotificationBuilder<TData> : IWinRTDataTileNotificationBuilder<TData> where TData : class
	{
		/// <summary>
		/// Null until Source runs, after which each Source call replaces it with a new
		/// ReplayAsyncValue. SourceValue exposes it read-only.
		/// </summary>
		private ReplayAsyncValue<TData> _source;

		public WinRTDataTileNotificationBuilder(IWinRTTileNotificationBuilder builder)
		{
			Parent = builder;
			// Caches the grandparent ITileTypeBuilder so the extension methods can register
			// properties directly on it. This throws a NullReferenceException if builder or
			// builder.Parent is null.
			TypeBuilder = builder.Parent.Parent;
		}

		/// <summary>
		/// Settable after construction. Changing Parent changes the NotificationIndex prefix that
		/// later extension calls read, while TypeBuilder keeps the value cached in the constructor.
		/// </summary>
		public IWinRTTileNotificationBuilder Parent
		{
			get;
			set;
		}

		public ITileTypeBuilder TypeBuilder
		{
			get;
			set;
		}

		public IAsyncValue<TData> SourceValue
		{
			get
			{
				return _source;
			}
		}



		public IWinRTDataTileNotificationBuilder<TData> Source(Func<IAsyncValue<TData>> dataSource)
		{
			// dataSource is handed over as a factory on Schedulers.Default, and when it runs is up
			// to ReplayAsyncValue.
			_source = new ReplayAsyncValue<TData>(Schedulers.Default, dataSource);
			// This flag key has no NotificationIndex prefix, so it is one value per type builder
			// rather than per notification. The (object)true stores a fixed boxed value instead of
			// a factory.
			TypeBuilder.AddProperty("TileNotification.IsFromAsyncData", (object)true);
			return this;
		}
	}

	/// <summary>
	/// Each setter builds its key at once from builder.Parent.NotificationIndex, so the prefix is
	/// fixed when the method runs. The source is read only when the registered factory is invoked.
	/// </summary>
	public static class WinRTDataTileNotificationBuilderExtensions
	{
		/// <summary>
		/// Same projection as the tile builder's WrapSource, but over the notification builder's
		/// ReplayAsyncValue source. Async getters go through SelectValue.
		/// </summary>
		private static IAsyncValue<object> WrapSource<TData, TSource>(IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, IAsyncValue<TSource>> valueGetter) where TData : class
		{
			return
				builder.SourceValue.SelectValue(valueGetter)
					.Select(o => (object)o)
					.AsAsyncValue();
		}

		/// <summary>
		/// Plain getters go through Select, and value-type results are boxed by the (object) cast.
		/// </summary>
		private static IAsyncValue<object> WrapSource<TData, TSource>(IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, TSource> valueGetter) where TData : class
		{
			return
				builder.SourceValue.Select(valueGetter)
					.Select(o => (object)o)
					.AsAsyncValue();
		}

		/// <summary>
		/// Defines if the tile notification uses branding from the notification platform.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationWithBranding<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, IAsyncValue<bool>> withBranding) where TData : class
		{
			// Key example: with NotificationIndex 0 this writes 0_TileNotification.WithBranding,
			// and with index 2 it writes 2_TileNotification.WithBranding.
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.WithBranding", () => WrapSource(builder, withBranding));

			return builder;
		}

		/// <summary>
		/// Defines if the tile notification uses branding from the notification platform.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationWithBranding<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, bool> withBranding) where TData : class
		{
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.WithBranding", () => WrapSource(builder, withBranding));

			return builder;
		}

		/// <summary>
		/// Defines the branding type of the tile notification.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationWithBranding<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, IAsyncValue<TileBrandingType>> brandingType) where TData : class
		{
			// Shares the name TileNotificationWithBranding with the bool overloads. A getter
			// returning TileBrandingType selects this overload and writes the BrandingType key
			// instead of WithBranding.
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.BrandingType", () => WrapSource(builder, brandingType));

			return builder;
		}

		/// <summary>
		/// Defines the branding type of the tile notification.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationWithBranding<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, TileBrandingType> brandingType) where TData : class
		{
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.BrandingType", () => WrapSource(builder, brandingType));

			return builder;
		}

		/// <summary>
		/// Defines the tile notification tag.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationTag<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, IAsyncValue<string>> notificationTag) where TData : class
		{
			// The tag value is stored per notification index, so two notifications on one tile can
			// carry different tags.
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.NotificationTag", () => WrapSource(builder, notificationTag));

			return builder;
		}

		/// <summary>
		/// Defines the tile notification tag.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationTag<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, string> notificationTag) where TData : class
		{
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.NotificationTag", () => WrapSource(builder, notificationTag));

			return builder;
		}

		/// <summary>
		/// Defines the tile notification text.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationText<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, IAsyncValue<string[]>> text) where TData : class
		{
			// Text takes a string array, and the whole array becomes the single boxed value under
			// this key.
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.Text", () => WrapSource(builder, text));

			return builder;
		}

		/// <summary>
		/// Defines the tile notification text.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationText<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, string[]> text) where TData : class
		{
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.Text", () => WrapSource(builder, text));

			return builder;
		}

		/// <summary>
		/// Defines the tile notification images.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationImage<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, IAsyncValue<Uri[]>> tileImage) where TData : class
		{
			// The images are likewise one Uri array held under a single per-notification key.
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.TileImage", () => WrapSource(builder, tileImage));

			return builder;
		}

		/// <summary>
		/// Defines the tile notification images.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationImage<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, Uri[]> tileImage) where TData : class
		{
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.TileImage", () => WrapSource(builder, tileImage));

			return builder;
		}

		/// <summary>
		/// Defines the tile notification expiration date.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationExpirationTime<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, IAsyncValue<DateTimeOffset>> dateTimeOffset) where TData : class
		{
			// DateTimeOffset is a struct, so the cast in WrapSource boxes it.
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.ExpirationTime", () => WrapSource(builder, dateTimeOffset));

			return builder;
		}

		/// <summary>
		/// Defines the tile notification expiration date.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> TileNotificationExpirationTime<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, DateTimeOffset> dateTimeOffset) where TData : class
		{
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.ExpirationTime", () => WrapSource(builder, dateTimeOffset));

			return builder;
		}

		/// <summary>
		/// Defines the layout to be used for the notification.
		/// </summary>
		public static IWinRTDataTileNotificationBuilder<TData> OverrideLayout<TData>(this IWinRTDataTileNotificationBuilder<TData> builder, Func<TData, Windows.UI.Notifications.TileTemplateType> layoutOverride) where TData : class
		{
			// The layout is keyed per notification like the other settings, and the
			// Windows.UI.Notifications.TileTemplateType value is boxed by WrapSource.
			builder.TypeBuilder.AddProperty(builder.Parent.NotificationIndex + "_TileNotification.Layout", () => WrapSource(builder, layoutOverride));

			return builder;
		}
	}
}
