using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A JSON-RPC request for the video search (youtube.search.list, API v3), posted to the
	/// "rpc" endpoint of the Google repository.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	public class YoutubeSearchRequestData
	{
		public YoutubeSearchRequestData(string query, string pageToken, int maxResults, string apiKey)
		{
			Params = new YoutubeSearchParamsData(query, pageToken, maxResults, apiKey);
		}

		[JsonProperty("method")]
		public string Method => "youtube.search.list";

		/// <summary>
		/// The request id, which the reply echoes (<see cref="YoutubeSearchResponseData.Id"/>).
		/// </summary>
		[JsonProperty("id")]
		public string Id => "gapiRpc";

		[JsonProperty("jsonrpc")]
		public string Jsonrpc => "2.0";

		[JsonProperty("params")]
		public YoutubeSearchParamsData Params { get; }

		[JsonProperty("apiVersion")]
		public string ApiVersion => "v3";
	}
}
