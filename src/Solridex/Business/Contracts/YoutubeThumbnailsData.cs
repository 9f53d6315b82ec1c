/*
 * Groups the thumbnails a video snippet lists under its "thumbnails" key, one property per size
 * key; any size the reply leaves out stays null.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The thumbnails of a video in three sizes.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class YoutubeThumbnailsData
	{
		[JsonProperty("default")]
		public YoutubeThumbnailData Default { get; internal set; }

		[JsonProperty("medium")]
		public YoutubeThumbnailData Medium { get; internal set; }

		[JsonProperty("high")]
		public YoutubeThumbnailData High { get; internal set; }

		public YoutubeThumbnailsData()
		{ }
	}
}
