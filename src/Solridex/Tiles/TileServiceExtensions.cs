/*
 * Builds the tiles on a tile service by declaring the main tile, then returns the same service so
 * calls can chain.
 */
using CommonServiceLocator;
using System.Reactive.Concurrency;
using velneNex.Umbrella.Utilities.Tiles;

namespace Solridex.Tiles
{
    public static class TileServiceExtensions
    {
        public static ITileService BuildTiles(this ITileService tileService, IServiceLocator serviceLocator, IScheduler scheduler)
        {
            tileService
                .Build(
                    builder => builder.DeclareMainTile(serviceLocator)
                );

            return tileService;
        }
    }
}
