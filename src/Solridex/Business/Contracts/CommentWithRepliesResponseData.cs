using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// CommentData response data
	/// </summary>
	[Bindable]
	public class CommentWithRepliesResponseData : CommentData
	{
		/// <summary>
		/// Gets the comment's replies.
		/// </summary>
		[JsonProperty("replies")]
		public CommentData[] Replies { get; internal set; }

		/// <summary>
		/// Gets the total amount of replies for the comment.
		/// </summary>
		[JsonProperty("total")]
		public int? TotalReplyCount { get; internal set; }

		/// <summary>
		/// Gets the next URL of the replies nested in it.
		/// </summary>
		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }
	}
}
