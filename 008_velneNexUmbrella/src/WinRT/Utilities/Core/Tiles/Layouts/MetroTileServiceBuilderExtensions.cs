using System;
using velneNex.Umbrella.Utilities.Tiles;
using velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout;

namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts
{
	/// <summary>
	/// Declares tile types whose content is built with the WinRT tile builder.
	/// </summary>
	public static class MetroTileServiceBuilderExtensions
	{
		/// <summary>
		/// Registers the tile type; each time a tile of this type is built, <paramref name="tileBuilder"/>
		/// configures a new <see cref="WinRTTileBuilder"/> over the tile's type builder, so its
		/// settings and notifications become properties of that tile.
		/// </summary>
		public static ITileServiceBuilder DeclareMetroTile(this ITileServiceBuilder serviceBuilder, string tileType, Func<IWinRTTileBuilder, IWinRTTileBuilder> tileBuilder)
		{
			return serviceBuilder.DeclareTileType(tileType, typeBuilder => tileBuilder(new WinRTTileBuilder(typeBuilder)));
		}
	}
}
