/*
 * Carries the body posted for a reply in a board message thread. It is built once through the
 * constructor and serialized under the JsonProperty names.
 */
using Newtonsoft.Json;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// JSON body of a reply in a board message thread.
	/// </summary>
	[velneNex.Umbrella.Immutable]
	public class PostPublicMessageReplyQueryData
	{
		/// <summary>
		/// Stores the four values exactly as given, without checks, so nulls are serialized as they
		/// are.
		/// </summary>
		public PostPublicMessageReplyQueryData(string reply, string senderUsername, string parentMessageId, string threadOwnerUsername)
		{
			Reply = reply;
			SenderUsername = senderUsername;
			ParentMessageId = parentMessageId;
			ThreadOwnerUsername = threadOwnerUsername;
		}

		[JsonProperty("reply")]
		public string Reply { get; }

		[JsonProperty("senderUsername")]
		public string SenderUsername { get; }

		/// <summary>
		/// The parent id travels as a string, although MessageData exposes ids as int.
		/// </summary>
		[JsonProperty("parentMessageId")]
		public string ParentMessageId { get; }

		[JsonProperty("threadOwnerUsername")]
		public string ThreadOwnerUsername { get; }
	}
}
