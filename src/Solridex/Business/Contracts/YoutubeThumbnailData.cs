/*
 * Holds one thumbnail of a video as read from the search reply's JSON: the image url and its size
 * in pixels.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A thumbnail image of a video.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class YoutubeThumbnailData
	{
		[JsonProperty("url")]
		public string Url { get; internal set; }

		/// <summary>
		/// Zero when the key is absent from the JSON.
		/// </summary>
		[JsonProperty("width")]
		public int Width { get; internal set; }

		[JsonProperty("height")]
		public int Height { get; internal set; }

		public YoutubeThumbnailData()
		{ }
	}
}
