using velneNex.Umbrella.Presentation.StructuredContent.Fields;

namespace velneNex.Umbrella.Presentation.StructuredContent
{
	/// <summary>
	/// Represents a contract of data representation that could perform RuleValidationItems
	/// </summary>
	public interface IStructuredContentSource
	{
		/// <summary>
		/// Structured (rule aware) representation of the data
		/// </summary>
		IContentGroup ContentRoot { get; }

		/// <summary>
		/// Defines if all the current structures should be enabled or disabled
		/// for edition
		/// </summary>
		/// <param name="isEnable">
		/// If true, all the structure will be set enabled. Otherwise, all of them will
		/// be disabled.
		/// Note that disabling a content structure should only prevent it's content 
		/// of being edited. However, it is not considered to be a hide operation and
		/// the content should remain visible.
		/// </param>
		void SetEnability(bool isEnable);
	}
}
