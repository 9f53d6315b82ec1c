using Newtonsoft.Json;
using System;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// EditStoryOperationResultData response data
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class EditStoryOperationResultData : StoryOrPartOperationResultData
	{
		/// <summary>
		/// The story URL
		/// </summary>
		[JsonProperty("story_url")]
		public string StoryUrl { get; internal set; }

		/// <summary>
		/// The story's URL text
		/// </summary>
		[JsonProperty("text_url")]
		public EditStoryTextUrlData TextUrl { get; internal set; }

		/// <summary>
		/// Message sent by the server
		/// </summary>
		[JsonProperty("upload_msg")]
		public string UploadMsg { get; internal set; }

		/// <summary>
		/// Part ID
		/// </summary>
		[JsonProperty("id")]
		public string Id { get; internal set; }

		/// <summary>
		/// The last modification date.
		/// </summary>
		[JsonProperty("modify_date")]
		public DateTimeOffset? ModifyDate { get; internal set; }

		/// <summary>
		/// The URL to a part's cover image
		/// </summary>
		[JsonProperty("cover_url")]
		public string CoverUrl { get; internal set; }

		/// <summary>
		/// The last date at which the cover was modified
		/// </summary>
		[JsonProperty("cover_timestamp")]
		public DateTimeOffset? CoverTimestamp { get; internal set; }

		/// <summary>
		/// The referenced content rating
		/// </summary>
		[JsonProperty("rating")]
		public int Rating { get; internal set; }

		/// <summary>
		/// Whether the rating is for mature people only.
		/// </summary>
		[JsonProperty("mature")]
		public bool IsMature { get; internal set; }

		/// <summary>
		/// Whether the story is private or not
		/// </summary>
		[JsonProperty("private")]
		public bool IsPrivate { get; internal set; }

		/// <summary>
		/// Whether ratings for that part can be modified
		/// </summary>
		[JsonProperty("ratingLocked")]
		public bool IsRatingLocked { get; internal set; }

		/// <summary>
		/// A hash associated with the story
		/// </summary>
		[JsonProperty("text_hash")]
		public string TextHash { get; internal set; }
	}
}
