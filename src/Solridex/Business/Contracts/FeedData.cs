/*
 * One feed or notification item, filled by JSON key through the parameterless constructor or set
 * in full by the other one. The payload sits in Data, and Type tells which of its members hold
 * values.
 */
using System;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A feed or notification item.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class FeedData
		: ResponseBase
	{
		[JsonProperty("id")]
		public string Id { get; internal set; }

		[JsonProperty("type")]
		public FeedDataType Type { get; internal set; }

		/// <summary>
		/// Null when the reply has no "createDate" or sends it as null.
		/// </summary>
		[JsonProperty("createDate")]
		public DateTimeOffset? CreateDate { get; internal set; }

		[JsonProperty("data")]
		public FeedContentData Data { get; internal set; }

		[JsonProperty("group_url")]
		public string GroupUrl { get; internal set; }

		[JsonProperty("children")]
		public string[] Children { get; internal set; }

		[JsonProperty("isRead")]
		public bool IsRead { get; internal set; }

		public FeedData()
		{ }

		/// <summary>
		/// Full constructor, used to make a changed copy of an item (see FeedDataExtensions).
		/// </summary>
		public FeedData(string id, FeedDataType type, DateTimeOffset? createDate, FeedContentData data, string groupUrl, string[] children, bool isRead)
		{
			// Only the seven item fields are assigned, so the ResponseBase members keep their
			// defaults.
			this.Id = id;
			this.Type = type;
			this.CreateDate = createDate;
			this.Data = data;
			this.GroupUrl = groupUrl;
			this.Children = children;
			this.IsRead = isRead;
		}
	}
}
