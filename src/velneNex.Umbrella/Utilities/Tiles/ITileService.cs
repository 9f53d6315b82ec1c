using System;
using System.Collections.Generic;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading.Tasks;
using velneNex.Umbrella.Extensions;
using System.Threading;

namespace velneNex.Umbrella.Utilities.Tiles
{
	/// <summary>
	/// Represents the essentials methods for tiles management.
	/// </summary>
	public interface ITileService
	{
		/// <summary>
		/// Configures the service.
		/// </summary>
		/// <param name="builder">Delegate used to configure the service.</param>
		void Build(Action<ITileServiceBuilder> builder);

		/// <summary>
		/// Gets a list of the tile instances that are currently pinned.
		/// </summary>
		IAsyncValue<ITileInstance[]> GetPinnedTiles();

		/// <summary>
		/// Observes the visibility of a tile.
		/// </summary>
		/// <param name="tileType">The tile type.</param>
		/// <param name="tileId">The tile ID.</param>
		IObservable<bool> ObserveTileVisibility(string tileType, string tileId);

		/// <summary>
		/// Pins a tile to the shell.
		/// </summary>
		/// <param name="tileType">The tile type.</param>
		/// <param name="tileId">The tile Id, should be unique per tile type</param>
		/// <param name="attachedElement">The object to carry context when needed by the UI</param>
		/// <returns>A task that represents the request, the result value will be true if the tile has been pinned, false otherwise (may be due to the end user having rejected the request.)</returns>
		IAsyncValue<bool> PinTile(string tileType, string tileId, object attachedElement = null);

		/// <summary>
		/// Pins a tile to the shell.
		/// </summary>
		/// <param name="ct">A <see cref="CancellationToken"/> used to cancel the task.</param>
		/// <param name="tileType">The tile type.</param>
		/// <param name="tileId">The tile Id, should be unique per tile type</param>
		/// <param name="attachedElement">The object to carry context when needed by the UI</param>
		/// <returns>A task that represents the request, the result value will be true if the tile has been pinned, false otherwise (may be due to the end user having rejected the request.)</returns>
		Task<bool> PinTileAsync(CancellationToken ct, string tileType, string tileId, object attachedElement = null);

		/// <summary>
		/// UnPins a specific tile to the shell.
		/// </summary>
		/// <param name="tileType">The tile type.</param>
		/// <param name="tileId">The unique ID of the tile to unpin, can be null to remove all tiles of the type.</param>
		/// <param name="attachedElement">An optional attached element that carries context.</param>
		/// <returns>An observable emitting unit when the operation is complete.</returns>
		IObservable<string> UnpinTile(string tileType, string tileId = null, object attachedElement = null);

		/// <summary>
		/// UnPins all tiles of specified tile type to the shell.
		/// </summary>
		/// <param name="ct">A <see cref="CancellationToken"/> used to cancel the task.</param>
		/// <param name="tileType">The tile type.</param>
		/// <param name="tileId">The unique ID of the tile to unpin, can be null to remove all tiles of the type.</param>
		/// <param name="attachedElement">An optional attached element that carries context.</param>
		/// <returns>An observable emitting unit when the operation is complete.</returns>
		Task<string[]> UnpinTileAsync(CancellationToken ct, string tileType, string tileId = null, object attachedElement = null);

		/// <summary>
		/// Updates the tiles current instances currently pinned.
		/// </summary>
		IAsyncValue<Unit> UpdateTiles();

		/// <summary>
		/// Observes the tile loading event if a tile is pinned.
		/// </summary>
		IObservable<ITileInstance> ObserveTilePinned();

		/// <summary>
		/// Observes the tile removal event if a tile is unpinned.
		/// </summary>
		IObservable<ITileInstance> ObserveTileUnpinned();
	}

	/// <summary>
	/// Represents a builder for a tile of a specific type.
	/// </summary>
	public interface ITileTypeBuilder
	{
		/// <summary>
		/// Gets another builder to carry-on configuring the <see cref="ITileService"/>.
		/// </summary>
		ITileServiceBuilder Parent { get; }

		/// <summary>
		/// Gets the targeted id of the tile instance.
		/// </summary>
		/// <remarks>This is allways null when creating a new tile.</remarks>
		string TileId { get; }

		/// <summary>
		/// Gets the type of tile currently configured.
		/// </summary>
		string TileType { get; }

		/// <summary>
		/// Gets the current operation mode of the tile (Creating rather than updating).
		/// </summary>
		TileBuildingMode Mode { get; }

		/// <summary>
		/// Adds an ansychronous property to the tile.
		/// </summary>
		/// <param name="name">The name of the tile property.</param>
		/// <param name="value">An async request to define the property value.</param>
		void AddProperty(string name, Func<IAsyncValue<object>> value);
	}

	/// <summary>
	/// Represents an operation mode for tile build requests (Creating/Updating).
	/// </summary>
	public enum TileBuildingMode
	{
		/// <summary>
		/// For tile updates.
		/// </summary>
		Updating,

		/// <summary>
		/// For tile creation requests.
		/// </summary>
		Creating,
	}

	/// <summary>
	/// Represents the essential methods to build a <see cref="ITileService"/>.
	/// </summary>
	public interface ITileServiceBuilder
	{
		/// <summary>
		/// Gets a sequence representing all the registered tile instances.
		/// </summary>
		IEnumerable<KeyValuePair<string, Action<ITileTypeBuilder>>> Registrations { get; }

		/// <summary>
		/// Registers the specified tile type
		/// </summary>
		/// <param name="tileType">The tile type.</param>
		/// <param name="typeBuilder">An optional builder action for a tile of this specific type.</param>
		void RegisterTileType(string tileType, Action<ITileTypeBuilder> typeBuilder);

		/// <summary>
		/// Gets or sets the scheduler to use by the service for all background activities.
		/// </summary>
		IScheduler BackgroundScheduler { get; }

		/// <summary>
		/// Gets or sets the scheduler to use by the service for all UI interactions.
		/// </summary>
		IScheduler Dispatcher { get; }

		/// <summary>
		/// Gets or sets background software image downloader to use in the tile service
		/// </summary>
		Phone.Utilities.Core.Tiles.ITileImageDownloader ImageDownloader { get; set; }

		/// <summary>
		/// Gets or sets a delegate that will be used to convert old implementations of URI (like the winrt tile URI that used to be a file). Can return null if the old URI is not recognized as a valid previous URI, which will effectively be the same as not being able to map the URI.
		/// </summary>
		Func<Uri, ITileInstance> UpgradeUriMapper { get; set; }
	}

}
