using Windows.UI.Xaml.Data;
using Newtonsoft.Json;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// EditStoryGroupResponseData response data
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class EditStoryGroupOperationResponseData : StoryOrPartOperationResultData
	{
		/// <summary>
		/// The URL of the new cover, if the snippet was set.
		/// </summary>
		[JsonProperty("cover_url")]
		public string Cover { get; internal set; }

		/// <summary>
		/// The storyId
		/// </summary>
		[JsonProperty("id")]
		public string StoryId { get; internal set; }
	}
}
