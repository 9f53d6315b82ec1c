/*
 * Extra data of a support node: a url, an action and the text of the selected state, each read as
 * plain text from its JSON key and null when that key is absent.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Extra data of a support node.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ReportExtraData
	{
		[JsonProperty("url")]
		public string Url { get; internal set; }

		[JsonProperty("action")]
		public string Action { get; internal set; }

		[JsonProperty("selectedStateText")]
		public string SelectedStateText { get; internal set; }

		public ReportExtraData()
		{ }
	}
}
