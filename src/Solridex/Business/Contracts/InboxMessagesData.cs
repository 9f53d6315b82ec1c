using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// InboxMessagesData response data
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class InboxMessagesData
		: ResponseBase
		, IPagedResponse
	{
		/// <summary>
		/// The list of messages.
		/// </summary>
		[JsonProperty("threads")]
		public InboxMessageData[] Threads { get; internal set; }

		/// <summary>
		/// The total number of messages.
		/// </summary>
		[JsonProperty("total")]
		public int Total { get; internal set; }

		/// <summary>
		/// The URL to retrieve the next page of data.
		/// </summary>
		[JsonProperty("nextUrl")]
		public string NextUrl { get; internal set; }
	}
}
