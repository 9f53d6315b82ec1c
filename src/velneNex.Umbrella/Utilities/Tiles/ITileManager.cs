using System;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Threading;

namespace velneNex.Umbrella.Utilities.Tiles
{
	/// <summary>
	/// Represents the essentials method to manage tile for creation and layout update.
	/// </summary>
	public interface ITileManager
	{
		/// <summary>
		/// Requests to build or update a tile.
		/// </summary>
		/// <param name="def">Specifies the tile definition to use</param>
		/// <param name="attachedElement">The optional attached element required by some platform to display the UI, can be null.</param>
		IAsyncValue<Unit> BuildTile(ITileDefinition def, object attachedElement = null);

		/// <summary>
		/// Requests to build or update a tile.
		/// </summary>
		/// <param name="ct">A CancellationToken that can cancel the task.</param>
		/// <param name="def">Specifies the tile definition to use</param>
		/// <param name="attachedElement">The optional attached element required by some platform to display the UI, can be null.</param>
		/// <returns>True if the tile is effectively created, false otherwise.</returns>
		Task<bool> BuildTileAsync(CancellationToken ct, ITileDefinition def, object attachedElement = null);

		/// <summary>
		/// Retrieves the list of pinned tiles.
		/// </summary>
		IAsyncValue<ITileInstance[]> GetTiles();

		/// <summary>
		/// Gets or sets a fallback delegate for converting old tile URIs into conversion.
		/// </summary>
		Func<Uri, ITileInstance> UpgradeUriMapper { get; set; }

		/// <summary>
		/// Requests removal of a tile from pinned list
		/// </summary>
		/// <param name="def">Specifies the tile definition to remove.</param>
		/// <param name="attachedElement">The optional attached element required by some platform to display the UI, can be null.</param>
		IAsyncValue<Unit> RemoveTile(ITileInstance def, object attachedElement = null);
	}
}
