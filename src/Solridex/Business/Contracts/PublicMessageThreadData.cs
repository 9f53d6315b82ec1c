using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A board message thread: the parent message and a page of its replies.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class PublicMessageThreadData
		: ResponseBase
		, IPagedResponse
	{
		[JsonProperty("replies")]
		public MessageData[] Replies { get; internal set; }

		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }

		/// <summary>
		/// The parent message of the thread. The server sends it under the "message" key, which
		/// other replies use for error text; ResponseMessageBaseSerializer reads an object there
		/// as a MessageResponseMessage.
		/// </summary>
		public MessageData Message => (ResponseMessage as MessageResponseMessage)?.Message;

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public PublicMessageThreadData()
		{ }
	}
}
