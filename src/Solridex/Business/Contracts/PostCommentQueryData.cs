using Newtonsoft.Json;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// JSON body of a new comment or comment reply.
	/// </summary>
	[velneNex.Umbrella.Immutable]
	public class PostCommentQueryData
	{
		public PostCommentQueryData(string body)
		{
			Body = body;
		}

		[JsonProperty("body")]
		public string Body { get; }
	}
}
