/*
 * The payload under the "data" key of FeedData; each property maps one JSON key, and a key that an
 * item type leaves out leaves its property null.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The payload of a feed or notification item; which members are set depends on the item type.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class FeedContentData
	{
		[JsonProperty("story")]
		public StoryData Story { get; internal set; }

		/// <summary>
		/// The C# name uses the American spelling while the JSON key keeps "highlight_colour"; the
		/// value stays text and is not parsed into a color.
		/// </summary>
		[JsonProperty("highlight_colour")]
		public string HighlightColor { get; internal set; }

		[JsonProperty("user")]
		public UserData User { get; internal set; }

		/// <summary>
		/// Voter, Follower and Followed are all UserData, so only the item's key tells these roles
		/// apart.
		/// </summary>
		[JsonProperty("voter")]
		public UserData Voter { get; internal set; }

		[JsonProperty("follower")]
		public UserData Follower { get; internal set; }

		[JsonProperty("followed")]
		public UserData Followed { get; internal set; }

		[JsonProperty("comment")]
		public CommentData Comment { get; internal set; }

		[JsonProperty("message")]
		public MessageData Message { get; internal set; }

		[JsonProperty("list")]
		public ReadingListData ReadingList { get; internal set; }

		public FeedContentData()
		{ }
	}
}
