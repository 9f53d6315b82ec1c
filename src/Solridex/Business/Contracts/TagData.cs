/*
 * One tag entry read from JSON, with a string id, a display name and a count; it inherits
 * ResponseBase and has no equality override.
 */
using Newtonsoft.Json;
using velneNex.Umbrella;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	[Bindable]
	[Immutable]
	[InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class TagData : ResponseBase
	{
		#region Properties

		[JsonProperty("count")]
		public int Count { get; internal set; }
		[JsonProperty("id")]
		public string Id { get; internal set; }
		[JsonProperty("name")]
		public string Name { get; internal set; }

		#endregion
	}
}
