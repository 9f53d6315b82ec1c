/*
 * Fluent wrappers over ITileServiceBuilder; each performs one registration and returns the same
 * builder so calls can be chained.
 */
using System;

namespace velneNex.Umbrella.Utilities.Tiles
{
	public static class TileServiceBuilderExtensions
	{
		public static ITileServiceBuilder DeclareTileType(this ITileServiceBuilder serviceBuilder, string tileType, Action<ITileTypeBuilder> typeBuilder)
		{
			serviceBuilder.RegisterTileType(tileType, typeBuilder);

			return serviceBuilder;
		}

		public static ITileServiceBuilder ConfigureUpgradeUriMapper(this ITileServiceBuilder serviceBuilder, Func<Uri, ITileInstance> upgradeUriMapper)
		{
			// This is a plain assignment, so it replaces any mapper set earlier and the last call
			// wins.
			serviceBuilder.UpgradeUriMapper = upgradeUriMapper;

			return serviceBuilder;
		}
	}
}
