#if !W8
using System.Windows;
#endif

namespace velneNex.Umbrella.Presentation.StructuredContent
{
	/// <summary>
	/// Result of a rule validation.
	/// </summary>
	public interface IRuleValidationResult
	{
		/// <summary>
		/// Level of result
		/// </summary>
		RuleResultLevel Level { get; }

		/// <summary>
		/// Message for feedback
		/// </summary>
		string Message { get; }
	}
}
