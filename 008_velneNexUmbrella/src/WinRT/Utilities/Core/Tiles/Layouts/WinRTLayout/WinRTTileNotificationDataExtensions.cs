using System;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Builds the content of a tile notification from typed data.
	/// </summary>
	public static class WinRTTileNotificationDataExtensions
	{
		/// <summary>
		/// Hands a data builder for this notification to <paramref name="dataBuilder"/>: the source it
		/// sets and the properties it declares from the data are stored under this notification's index.
		/// Returns the notification builder, so its declaration can go on.
		/// </summary>
		public static IWinRTTileNotificationBuilder UsingData<TData>(this IWinRTTileNotificationBuilder builder, Func<IWinRTDataTileNotificationBuilder<TData>, IWinRTDataTileNotificationBuilder<TData>> dataBuilder)
			where TData : class
		{
			dataBuilder(new WinRTDataTileNotificationBuilder<TData>(builder));

			return builder;
		}
	}
}
