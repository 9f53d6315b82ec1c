/*
 * Holds a tile instance together with its property dictionary, which is stored by reference as
 * given; the ITileDefinitionExtensions helpers read typed values from that dictionary.
 */
using System.Collections.Generic;

namespace velneNex.Umbrella.Utilities.Tiles
{
    internal class TileDefinition : ITileDefinition
    {
        public TileDefinition( ITileInstance instance, IDictionary<string, object> properties )
        {
            Properties = properties;
            Instance = instance;
        }

        public string TileType { get; private set; }

        public string TileId { get; private set; }

        public IDictionary<string, object> Properties { get; private set; }

        public ITileInstance Instance { get; private set; }
    }
}
