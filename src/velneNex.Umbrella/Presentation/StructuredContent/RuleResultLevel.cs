namespace velneNex.Umbrella.Presentation.StructuredContent
{
	/// <summary>
	/// Provides all the possibles rule result levels
	/// </summary>
	public enum RuleResultLevel : byte
	{
        /// <summary>
        /// Defines a result that is not evaluated
        /// </summary>
        NotEvaluated,

        /// <summary>
        /// Defines a success result
        /// </summary>
        Success,

		/// <summary>
		/// Defines a warning result
		/// </summary>
		Warning,

        /// <summary>
        /// Defines an error result.
        /// </summary>
        /// <remarks>
        /// An error result should be fatal and prevent any submission.
        /// </remarks>
        Error,
        /// <summary>
        /// Defines a result whose level is not known yet (same as <see cref="NotEvaluated"/>)
        /// </summary>
        Unknown = NotEvaluated
	}
}
