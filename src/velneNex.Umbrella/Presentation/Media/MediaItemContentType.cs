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
		StreamProvider,
		/// <summary>
		/// The content is a stream, given by a stream provider (same as <see cref="StreamProvider"/>).
		/// </summary>
		Stream = StreamProvider
	}
}
