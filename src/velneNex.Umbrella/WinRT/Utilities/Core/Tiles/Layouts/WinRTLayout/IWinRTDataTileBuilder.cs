using System;
using System.Diagnostics.CodeAnalysis;
using Windows.UI.Notifications;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// This builds a tile from typed data. SetSource takes an optional building mode, which lets
	/// the create and update cases use different data sources.
	/// </summary>
	public interface IWinRTDataTileBuilder<TData>
		where TData : class
	{
		/// <summary>
		/// Gets the parent.
		/// </summary>
		IWinRTTileBuilder Parent { get; }

		/// <summary>
		/// Gets the type builder.
		/// </summary>
		velneNex.Umbrella.Utilities.Tiles.ITileTypeBuilder TypeBuilder { get; }

		/// <summary>
		/// Gets the source async value for type definition.
		/// </summary>
		IAsyncValue<TData> SourceValue { get; }

		/// <summary>
		/// Sets the source async value for type definition based on the mode (update or create).
		/// </summary>
		/// <param name="mode">Specifies mode to apply the delegate.</param>
		/// <param name="dataSource">The default data source delegate.</param>
		IWinRTDataTileBuilder<TData> SetSource(velneNex.Umbrella.Utilities.Tiles.TileBuildingMode? mode, Func<IAsyncValue<TData>> dataSource);
	}
}
