using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A comment together with the comment it replies to.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class CommentWithParentResponseData
		: CommentData
	{
		/// <summary>
		/// The comment this one replies to.
		/// </summary>
		[JsonProperty("parent")]
		public CommentData ParentComment { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public CommentWithParentResponseData()
		{ }
	}
}
