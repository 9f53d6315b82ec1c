/*
 * Immutable tile identity: a tile type name and a tile id, both set once in the constructor.
 */
namespace velneNex.Umbrella.Utilities.Tiles
{
    public class TileInstance : ITileInstance
    {
        public TileInstance( string tileType, string tileId)
        {
            TileType = tileType;
            TileId = tileId;            
        }

        public string TileType { get; private set; }

        public string TileId { get; private set; }
    }
}
