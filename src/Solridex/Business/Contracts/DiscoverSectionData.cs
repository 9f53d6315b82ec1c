/*
 * Holds one section of the Discover screen read from JSON. Newtonsoft.Json creates it through the
 * public parameterless constructor and fills each property by the name in its JsonProperty
 * attribute, using the internal setters because the attribute is present.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A section of the Discover screen.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class DiscoverSectionData
	{
		[JsonProperty("id")]
		public string Id { get; internal set; }

		[JsonProperty("title")]
		public string Title { get; internal set; }

		[JsonProperty("subtitle")]
		public string Subtitle { get; internal set; }

		/// <summary>
		/// Stays null when the JSON has no "elements" key, so readers cannot count on an empty
		/// array.
		/// </summary>
		[JsonProperty("elements")]
		public ElementData[] Elements { get; internal set; }

		[JsonProperty("url")]
		public string Url { get; internal set; }

		[JsonProperty("show")]
		public ShowData Show { get; internal set; }

		[JsonProperty("listType")]
		public string ListType { get; internal set; }

		/// <summary>
		/// A missing "featured" key leaves the value false.
		/// </summary>
		[JsonProperty("featured")]
		public bool IsFeatured { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public DiscoverSectionData()
		{ }
	}
}
