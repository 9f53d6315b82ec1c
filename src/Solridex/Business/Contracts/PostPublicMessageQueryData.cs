using Newtonsoft.Json;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// JSON body of a new message on a user's board.
	/// </summary>
	[velneNex.Umbrella.Immutable]
	public class PostPublicMessageQueryData
	{
		public PostPublicMessageQueryData(string message, string username, bool broadcastToFollowers)
		{
			Message = message;
			Username = username;
			BroadcastToFollowers = broadcastToFollowers;
		}

		[JsonProperty("message")]
		public string Message { get; }

		[JsonProperty("username")]
		public string Username { get; }

		[JsonProperty("broadcastToFollowers")]
		public bool BroadcastToFollowers { get; }
	}
}
