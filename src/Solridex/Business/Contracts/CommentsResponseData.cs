/*
 * A page of comments as the server sends it: the comments, the count for the whole list and the
 * address of the next page, each mapped by JSON key.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A page of comments.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class CommentsResponseData
		: ResponseBase
		, IPagedResponse
	{
		[JsonProperty("comments")]
		public CommentData[] Comments { get; internal set; }

		/// <summary>
		/// Left at 0 when the reply has no "total".
		/// </summary>
		[JsonProperty("total")]
		public int TotalCommentCount { get; internal set; }

		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }

		public CommentsResponseData()
		{ }
	}
}
