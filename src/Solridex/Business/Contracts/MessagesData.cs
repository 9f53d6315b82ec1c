/*
 * A page of messages, with the count for the whole list and the next page's address; like the
 * other IPagedResponse contracts here, it carries NextUrl.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A page of messages.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class MessagesData
		: ResponseBase
		, IPagedResponse
	{
		/// <summary>
		/// Set from the top-level "isActive" of the page, not from any single message.
		/// </summary>
		[JsonProperty("isActive")]
		public bool IsActive { get; internal set; }

		[JsonProperty("messages")]
		public MessageData[] Messages { get; internal set; }

		[JsonProperty("total")]
		public int Total { get; internal set; }

		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }

		public MessagesData()
		{ }
	}
}
