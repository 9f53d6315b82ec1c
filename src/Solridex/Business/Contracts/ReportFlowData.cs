/*
 * Holds one step of a report flow read from JSON. A step has its texts, the ticket form and
 * subject it leads to, a final flag and the support nodes offered as choices.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A step of a report flow.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ReportFlowData
	{
		[JsonProperty("id")]
		public string Id { get; internal set; }

		[JsonProperty("title")]
		public string Title { get; internal set; }

		[JsonProperty("header")]
		public string Header { get; internal set; }

		[JsonProperty("footer")]
		public string Footer { get; internal set; }

		[JsonProperty("ticketFormId")]
		public string TicketFormId { get; internal set; }

		[JsonProperty("ticketSubject")]
		public string TicketSubject { get; internal set; }

		/// <summary>
		/// False when the key is missing.
		/// </summary>
		[JsonProperty("isFinal")]
		public bool IsFinal { get; internal set; }

		/// <summary>
		/// Null when the JSON has no "items".
		/// </summary>
		[JsonProperty("items")]
		public SupportNodeData[] Items { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public ReportFlowData()
		{ }
	}
}
