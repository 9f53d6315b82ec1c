using System;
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
		: ResponseBase
	{
		[JsonProperty("parent")]
		public CommentData ParentComment { get; internal set; }

		[JsonProperty("id")]
		public string CommentId { get; internal set; }

		[JsonProperty("parentId")]
		public string ParentId { get; internal set; }

		[JsonProperty("body")]
		public string Body { get; internal set; }

		[JsonProperty("user")]
		public UserData User { get; internal set; }

		[JsonProperty("createDate")]
		public DateTimeOffset CreationDate { get; internal set; }

		[JsonProperty("paragraphId")]
		public string ParagraphId { get; internal set; }

		[JsonProperty("paragraph_id")]
		public string LegacyParagraphId { get; internal set; }

		[JsonProperty("highlighted_text")]
		public string HighlightedText { get; internal set; }

		[JsonProperty("startPosition")]
		public int StartPosition { get; internal set; }

		[JsonProperty("endPosition")]
		public int EndPosition { get; internal set; }

		[JsonProperty("isOffensive")]
		public bool IsOffensive { get; internal set; }

		[JsonProperty("partId")]
		public string PartId { get; internal set; }

		[JsonProperty("numReplies")]
		public int NumReplies { get; internal set; }

		[JsonProperty("isReply")]
		public bool IsReply { get; internal set; }

		[JsonProperty("author")]
		public AuthorData Author { get; internal set; }

		[JsonProperty("deeplink")]
		public string Deeplink { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public CommentWithParentResponseData()
		{ }
	}
}
