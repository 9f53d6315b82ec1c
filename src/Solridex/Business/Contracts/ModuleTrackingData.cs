/*
 * Holds the two tracking addresses a home module carries under ModuleContentData.Tracking, each
 * read as plain text from its JSON key.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Tracking addresses of a home module.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ModuleTrackingData
	{
		[JsonProperty("clickUrl")]
		public string ClickUrl { get; internal set; }

		[JsonProperty("impressionUrl")]
		public string ImpressionUrl { get; internal set; }

		public ModuleTrackingData()
		{ }
	}
}
