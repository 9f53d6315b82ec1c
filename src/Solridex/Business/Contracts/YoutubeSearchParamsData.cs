using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The parameters of a video search: videos only, with their snippets, safe search on.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	public class YoutubeSearchParamsData
	{
		public YoutubeSearchParamsData(string queryString, string pageToken, int maxResults, string key)
		{
			QueryString = queryString;
			PageToken = pageToken;
			MaxResults = maxResults;
			Key = key;
		}

		[JsonProperty("type")]
		public string Type => "video";

		[JsonProperty("part")]
		public string Part => "snippet";

		[JsonProperty("safeSearch")]
		public string SafeSearch => "strict";

		[JsonProperty("q")]
		public string QueryString { get; }

		[JsonProperty("maxResults")]
		public int MaxResults { get; }

		[JsonProperty("key")]
		public string Key { get; }

		/// <summary>
		/// The page to fetch (the nextPageToken of the previous result); left out when null.
		/// </summary>
		[JsonProperty("pageToken", NullValueHandling = NullValueHandling.Ignore)]
		public string PageToken { get; }
	}
}
