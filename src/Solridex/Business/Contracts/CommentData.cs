using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Comment response data.
	/// </summary>
	[Windows.UI.Xaml.Data.Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class CommentData : ResponseBase
	{

		/// <summary>
		/// Comment id.
		/// </summary>
		[JsonProperty("id")]
		public string CommentId { get; internal set; }

		/// <summary>
		/// Parent comment ID.
		/// </summary>
		[JsonProperty("parentId")]
		public string ParentId { get; internal set; }

		/// <summary>
		/// Gets the body of a comment.
		/// </summary>
		[JsonProperty("body")]
		public string Body { get; internal set; }

		/// <summary>
		/// Gets the user information.
		/// </summary>
		[JsonProperty("user")]
		public UserData User { get; internal set; }

		/// <summary>
		/// Gets the comment creation date.
		/// </summary>
		[JsonProperty("createDate")]
		public DateTimeOffset? CreationDate { get; internal set; }

		/// <summary>
		/// Gets the paragraph ID for the highlighted text.
		/// </summary>
		public string SafeParagraphId => ParagraphId.HasValue() ? ParagraphId : LegacyParagraphId;

		/// <summary>
		/// Gets the paragraph ID for the highlighted text.
		/// </summary>
		[JsonProperty("paragraphId")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string ParagraphId { get; internal set; }

		/// <summary>
		/// The legacy paragraph identifier.
		/// </summary>
		[JsonProperty("paragraph_id")]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public string LegacyParagraphId { get; internal set; }

		/// <summary>
		/// Gets the highlighted text used as reference in a comment. 
		/// Will always contain at least one line feed at the end.
		/// Empty if the comment is not attached to a specific part of text.
		/// </summary>
		[JsonProperty("highlighted_text")]
		public string HighlightedText { get; internal set; }

		/// <summary>
		/// Gets the start position for the highlighted text.
		/// </summary>
		[JsonProperty("startPosition")]
		public int StartPosition { get; internal set; }

		/// <summary>
		/// Gets the end position for the highlighted text.
		/// </summary>
		[JsonProperty("endPosition")]
		public int EndPosition { get; internal set; }

		/// <summary>
		/// Gets whether the comment is marked offensive.
		/// </summary>
		[JsonProperty("isOffensive")]
		public bool IsOffensive { get; internal set; }

		/// <summary>
		/// Gets the part ID containing the comment.
		/// </summary>
		[JsonProperty("partId")]
		public string PartId { get; internal set; }

		/// <summary>
		/// Gets the number of replies to this comment.
		/// </summary>
		[JsonProperty("numReplies")]
		public int NumReplies { get; internal set; }

		/// <summary>
		/// Gets whether this comment is a reply to another comment.
		/// </summary>
		[JsonProperty("isReply")]
		public bool IsReply { get; internal set; }

		/// <summary>
		/// Gets the author of this comment.
		/// </summary>
		[JsonProperty("author")]
		public AuthorData Author { get; internal set; }

		/// <summary>
		/// Gets the deep link of this comment.
		/// </summary>
		[JsonProperty("deeplink")]
		public string Deeplink { get; internal set; }
	}
}
