/*
 * Carries the text of one story part and the hash the server sends with it, both as strings under
 * their JSON keys.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The text of a story part.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class PartTextData
		: ResponseBase
	{
		[JsonProperty("text")]
		public string Text { get; internal set; }

		[JsonProperty("text_hash")]
		public string TextHash { get; internal set; }

		public PartTextData()
		{ }
	}
}
