using System;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Tile notifications whose content comes from data.
	/// </summary>
	public static class WinRTTileNotificationDataExtensions
	{
		/// <summary>
		/// Declares the content of this notification from data of type <typeparamref name="TData"/>:
		/// <paramref name="dataBuilder"/> gives the source of the data and what the notification
		/// shows of it; the settings go to this notification (its index) of the tile type.
		/// </summary>
		public static IWinRTTileNotificationBuilder UsingData<TData>(this IWinRTTileNotificationBuilder builder, Func<IWinRTDataTileNotificationBuilder<TData>, IWinRTDataTileNotificationBuilder<TData>> dataBuilder)
			where TData : class
		{
			dataBuilder(new WinRTDataTileNotificationBuilder<TData>(builder));

			return builder;
		}
	}
}
