using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A page of video search results.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class YoutubeSearchResultData
	{
		[JsonProperty("kind")]
		public string Kind { get; internal set; }

		[JsonProperty("etag")]
		public string Etag { get; internal set; }

		[JsonProperty("nextPageToken")]
		public string NextPageToken { get; internal set; }

		[JsonProperty("pageInfo")]
		public YoutubePageInfoData PageInfo { get; internal set; }

		[JsonProperty("items")]
		public YoutubeItemData[] Items { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public YoutubeSearchResultData()
		{ }
	}
}
