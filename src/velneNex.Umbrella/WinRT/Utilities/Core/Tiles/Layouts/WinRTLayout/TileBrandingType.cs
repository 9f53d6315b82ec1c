namespace velneNex.Umbrella.WinRT.Utilities.Core.Tiles.Layouts.WinRTLayout
{
	/// <summary>
	/// What a tile notification shows in its corner: the values of the "branding" attribute of
	/// the tile schema's binding element.
	/// </summary>
	public enum TileBrandingType
	{
		/// <summary>
		/// Nothing ("none").
		/// </summary>
		None,

		/// <summary>
		/// The application's small logo ("logo").
		/// </summary>
		Logo,

		/// <summary>
		/// The application's name ("name").
		/// </summary>
		Name,
	}
}
