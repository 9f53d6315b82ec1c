using System;
using Windows.UI.Xaml.Data;
using Newtonsoft.Json;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// CreateStoryOperationData response data
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class CreateStoryOperationData : StoryOrPartOperationResultData
	{

		/// <summary>
		/// The Part ID of the editable part (eg, first part in the story, or a newly added part, etc.)
		/// </summary>
		[JsonProperty("id")]
		public string PartId { get; internal set; }

		/// <summary>
		/// The URL of the editable part's cover image
		/// </summary>
		[JsonProperty("cover_url")]
		public string Cover { get; internal set; }

		/// <summary>
		/// The Story ID that was just created on the server.
		/// </summary>
		[JsonProperty("groupid")]
		public string StoryId { get; internal set; }

		/// <summary>
		/// Whether this story is 17+
		/// </summary>
		[JsonProperty("mature")]
		public bool IsMature { get; internal set; }

		/// <summary>
		/// The story's last modification date.
		/// </summary>
		[JsonProperty("modify_date")]
		public DateTime ModifyDate { get; internal set; }

		/// <summary>
		/// Whether the story is private or not
		/// </summary>
		[JsonProperty("private")]
		public bool IsPrivate { get; internal set; }

		/// <summary>
		/// The rating of the story (determined by flags)
		/// </summary>
		[JsonProperty("rating")]
		public int Rating { get; internal set; }

		/// <summary>
		/// Whether the rating of the story is changeable.
		/// </summary>
		[JsonProperty("ratingLocked")]
		public bool IsRatingLocked { get; internal set; }

		/// <summary>
		/// The URL of the Story.
		/// </summary>
		[JsonProperty("story_url")]
		public string StoryUrl { get; internal set; }

		/// <summary>
		/// Force-save flag, required by the servers
		/// </summary>
		[JsonProperty("text_hash")]
		public string TextHash { get; internal set; }

		/// <summary>
		/// A message returned by the servers when the upload was made.
		/// </summary>
		[JsonProperty("upload_msg")]
		public string UploadMessage { get; internal set; }
	}
}
