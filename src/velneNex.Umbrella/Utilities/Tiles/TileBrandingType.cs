using System.Diagnostics.CodeAnalysis;
namespace velneNex.Umbrella.Utilities.Tiles
{
	/// <summary>
	/// Represents the styling to apply to a tile to render the brand.
	/// </summary>
	public enum TileBrandingType
	{
		/// <summary>
		/// No branding applied to the tile.
		/// </summary>
		None,

		/// <summary>
		/// The logo is applied to the tile.
		/// </summary>
		Logo,

		/// <summary>
		/// The application name is applied to the tile.
		/// </summary>
		Name,
	}
}
