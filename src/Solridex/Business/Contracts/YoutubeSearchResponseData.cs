/*
 * Carries the deserialized JSON-RPC reply of a video search, with internal setters, so code
 * outside this assembly reads the echoed id and result but cannot set them.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Reply of the video search.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class YoutubeSearchResponseData
	{
		/// <summary>
		/// The request id sent back, "gapiRpc" for every YoutubeSearchRequestData.
		/// </summary>
		[JsonProperty("id")]
		public string Id { get; internal set; }

		[JsonProperty("result")]
		public YoutubeSearchResultData Result { get; internal set; }

		public YoutubeSearchResponseData()
		{ }
	}
}
