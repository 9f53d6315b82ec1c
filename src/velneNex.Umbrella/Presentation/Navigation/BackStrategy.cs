namespace velneNex.Umbrella.Presentation.Navigation
{
	/// <summary>
	/// Describes how a navigation is kept in the back stack
	/// </summary>
	public enum BackStrategy : byte
	{
		/// <summary>
		/// Standard
		/// </summary>
		Standard = 0,

		/// <summary>
		/// The parameters are not kept
		/// </summary>
		NoParameters = 1,

		/// <summary>
		/// No back navigation is possible
		/// </summary>
		NoBack = 2,
	}
}
