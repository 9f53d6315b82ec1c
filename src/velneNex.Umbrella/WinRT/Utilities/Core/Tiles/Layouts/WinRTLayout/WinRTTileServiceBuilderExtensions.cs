using System;
using velneNex.Umbrella.Utilities.Tiles;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// Declares tile types laid out with the Windows Runtime tile templates.
	/// </summary>
	public static class WinRTTileServiceBuilderExtensions
	{
		/// <summary>
		/// Declares the tile type <paramref name="tileType"/>: when the type is built,
		/// <paramref name="tileBuilder"/> declares its notifications on a <see cref="WinRTTileBuilder"/>
		/// that writes them into the type's properties.
		/// </summary>
		public static ITileServiceBuilder DeclareMetroTile(this ITileServiceBuilder serviceBuilder, string tileType, Func<IWinRTTileBuilder, IWinRTTileBuilder> tileBuilder)
		{
			return serviceBuilder.DeclareTileType(tileType, typeBuilder => tileBuilder(new WinRTTileBuilder(typeBuilder)));
		}
	}
}
