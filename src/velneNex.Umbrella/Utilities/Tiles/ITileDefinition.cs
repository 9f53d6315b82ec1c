using System.Collections.Generic;
namespace velneNex.Umbrella.Utilities.Tiles
{
	/// <summary>
	/// A tile definition used to carry around a tile information or to create one.
	/// </summary>
    public interface ITileDefinition
    {
		/// <summary>
		/// Gets the actual properties carried by this live tile.
		/// </summary>
		IDictionary<string, object> Properties { get; }

		/// <summary>
		/// Gets the instance information (type + unique identifier).
		/// </summary>
		ITileInstance Instance { get; }
    }
}
