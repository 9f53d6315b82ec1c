namespace velneNex.Umbrella.Utilities.Tiles
{
	/// <summary>
	/// Represents an instance of a live tile.
	/// </summary>
    public interface ITileInstance
    {
		/// <summary>
		/// Gets the associated type of the tile.
		/// </summary>
		string TileType { get; }

		/// <summary>
		/// Gets the associated unique identifier for the tile.
		/// </summary>
		string TileId { get; }
    }
}
