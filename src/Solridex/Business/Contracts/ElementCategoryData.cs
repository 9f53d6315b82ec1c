using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// ElementCategoryData response data
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ElementCategoryData
	{
		/// <summary>
		/// Gets the actual text in the 'view more' link.
		/// </summary>
		[JsonProperty("text")]
		public string Text { get; internal set; }

		/// <summary>
		/// Gets the link to all the discover section, referenced as id of a Discover.Section vertical
		/// </summary>
		[JsonProperty("link")]
		public string Link { get; internal set; }
	}
}
