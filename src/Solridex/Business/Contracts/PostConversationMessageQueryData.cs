using Newtonsoft.Json;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// JSON body of a private message.
	/// </summary>
	[velneNex.Umbrella.Immutable]
	public class PostConversationMessageQueryData
	{
		public PostConversationMessageQueryData(string body)
		{
			Body = body;
		}

		[JsonProperty("body")]
		public string Body { get; }
	}
}
