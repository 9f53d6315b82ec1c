namespace velneNex.Umbrella.Presentation.StructuredContent.Builders
{
	/// <summary>
	/// Describes the frequency at which rules should run
	/// </summary>
	public enum RuleOperationMode : byte
	{
		/// <summary>
		/// Run the rule every time the source change
		/// </summary>
		Automatic,

		/// <summary>
		/// Limit the frequency at which the rule should run (default set by RuleBuilderBase)
		/// </summary>
		Throttled,

		/// <summary>
		/// Run the rule only when asked
		/// </summary>
		Manual
	}
}
