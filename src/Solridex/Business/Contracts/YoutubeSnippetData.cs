using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The description of a video.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class YoutubeSnippetData
	{
		[JsonProperty("publishedAt")]
		public string PublishedAt { get; internal set; }

		[JsonProperty("channelId")]
		public string ChannelId { get; internal set; }

		[JsonProperty("title")]
		public string Title { get; internal set; }

		[JsonProperty("description")]
		public string Description { get; internal set; }

		[JsonProperty("thumbnails")]
		public YoutubeThumbnailsData Thumbnails { get; internal set; }

		[JsonProperty("channelTitle")]
		public string ChannelTitle { get; internal set; }

		[JsonProperty("liveBroadcastContent")]
		public string LiveBroadcastContent { get; internal set; }

		/// <summary>
		/// The title with its HTML entities decoded (the search returns "&amp;#39;" and the like),
		/// never null.
		/// </summary>
		public string SafeTitle => System.Net.WebUtility.HtmlDecode(Title ?? string.Empty);

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public YoutubeSnippetData()
		{ }
	}
}
