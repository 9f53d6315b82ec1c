/*
 * Helpers over ITileService that turn pin visibility into a can-pin stream and pin a tile from
 * asynchronously supplied type and id values.
 */
using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Linq;
using velneNex.Umbrella.Concurrency;

namespace velneNex.Umbrella.Utilities.Tiles
{
	public static class TileServiceExtensions
	{
		public static IObservable<bool> ObserveCanPin(this ITileService tileService, string tileType, string tileId)
		{
			// Inverts the pinned state into "can pin" and emits false first on the default
			// scheduler, so subscribers see false before the first visibility value arrives.
			return tileService
				.ObserveTileVisibility(tileType, tileId)
				.Select(isPinned => !isPinned)
				.StartWith(Schedulers.Default, false);
		}

		public static IAsyncValue<Unit> PinTile(this ITileService tileService, IAsyncValue<string> tileType, IAsyncValue<string> tileId)
		{
			// Zip waits for both the type and the id, starts the pin with them, SelectMany
			// flattens that inner result, and its value is discarded into Unit.
			return tileType.Zip(tileId, (type, id) => tileService.PinTile(type, id, null))
				.SelectMany(pin => pin)
				.SelectValueUnit();
		}
	}
}
