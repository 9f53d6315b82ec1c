namespace velneNex.Umbrella.Utilities.Core.Ads.Entity
{
	/// <summary>
	/// Represents the kind of content of an ad.
	/// </summary>
	public enum AdType
	{
		/// <summary>
		/// Unknown content.
		/// </summary>
		Unknown = 0,

		/// <summary>
		/// No content set yet (the default value, same as <see cref="Unknown"/>).
		/// </summary>
		Unset = Unknown,

		/// <summary>
		/// Text content.
		/// </summary>
		Text = 1,

		/// <summary>
		/// Image content.
		/// </summary>
		Image = 2,

		/// <summary>
		/// XHTML content.
		/// </summary>
		Xhtml = 3,

		/// <summary>
		/// An error occurred.
		/// </summary>
		Error = 4,
	}
}
