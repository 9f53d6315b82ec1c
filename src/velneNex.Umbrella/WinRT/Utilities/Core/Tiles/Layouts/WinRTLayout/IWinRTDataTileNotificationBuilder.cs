using System;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// This builds a tile notification from typed data. The data is supplied through Source and is
	/// then exposed as SourceValue.
	/// </summary>
	public interface IWinRTDataTileNotificationBuilder<TData>
		where TData : class
	{
		/// <summary>
		/// Gets the parent.
		/// </summary>
		IWinRTTileNotificationBuilder Parent { get; }

		/// <summary>
		/// Gets the type builder.
		/// </summary>
		velneNex.Umbrella.Utilities.Tiles.ITileTypeBuilder TypeBuilder { get; }

		/// <summary>
		/// Gets the source async value for type definition.
		/// </summary>
		IAsyncValue<TData> SourceValue { get; }

		/// <summary>
		/// Sets the source async value for type definition.
		/// </summary>
		/// <param name="dataSource">The default data source delegate.</param>
		IWinRTDataTileNotificationBuilder<TData> Source(Func<IAsyncValue<TData>> dataSource);
	}
}
