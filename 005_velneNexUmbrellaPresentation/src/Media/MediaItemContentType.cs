namespace velneNex.Umbrella.Presentation.Media
{
	/// <summary>
	/// Describes object contained in the <see cref="MediaItemContent"/> content.
	/// </summary>
	public enum MediaItemContentType
	{
		/// <summary>
		/// The content is defined by an URI.
		/// </summary>
		Uri,

		/// <summary>
		/// The content is defined by a stream provider.
		/// </summary>
		StreamProvider
	}
}
