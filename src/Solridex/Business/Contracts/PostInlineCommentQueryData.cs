using Newtonsoft.Json;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// JSON body of a comment on a paragraph; the positions delimit the highlighted text.
	/// </summary>
	[velneNex.Umbrella.Immutable]
	public class PostInlineCommentQueryData
	{
		public PostInlineCommentQueryData(string body, int startPosition, int endPosition)
		{
			Body = body;
			StartPosition = startPosition;
			EndPosition = endPosition;
		}

		[JsonProperty("body")]
		public string Body { get; }

		[JsonProperty("startPosition")]
		public int StartPosition { get; }

		[JsonProperty("endPosition")]
		public int EndPosition { get; }
	}
}
