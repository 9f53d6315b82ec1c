using System;
namespace velneNex.Umbrella.Phone.Utilities.Core.Tiles
{
	/// <summary>
	/// An abstraction for downloading tile images for background scheduling.
	/// </summary>
    public interface ITileImageDownloader
    {
		/// <summary>
		/// Downloads a tile image for background scheduling.
		/// </summary>
		/// <param name="tileType">The targeted type of the tile.</param>
		/// <param name="tileId">The targeted identifier of the tile.</param>
		/// <param name="tilePropertyName">The name of the tile properties that will receive the resulting image URI.</param>
		/// <param name="imageUri">The image URI to download.</param>
		IAsyncValue<Uri> DownloadTileImage(string tileType, string tileId, string tilePropertyName, Uri imageUri);
    }
}
