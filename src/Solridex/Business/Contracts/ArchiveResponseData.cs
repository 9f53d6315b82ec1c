/*
 * Lists the stories in the user's archive, beside the ResponseBase fields that a failed reply
 * fills.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The stories in the user's archive.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ArchiveResponseData
		: ResponseBase
	{
		[JsonProperty("stories")]
		public StoryData[] StoriesInArchive { get; internal set; }

		/// <summary>
		/// Read from "total", not counted from StoriesInArchive, so the two are kept apart.
		/// </summary>
		[JsonProperty("total")]
		public int NumberOfStoriesInArchive { get; internal set; }

		public ArchiveResponseData()
		{ }
	}
}
