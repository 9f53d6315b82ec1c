/*
 * Holds one reply shown under a board message, read from JSON through the JsonProperty names into
 * the internal setters. It mirrors MessageData but has no recipient, url or unread flag.
 */
using System;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A reply shown under a board message.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class MessageReplyData
	{
		[JsonProperty("id")]
		public int Id { get; internal set; }

		[JsonProperty("body")]
		public string Body { get; internal set; }

		[JsonProperty("createDate")]
		public DateTimeOffset? CreateDate { get; internal set; }

		[JsonProperty("from")]
		public FromData From { get; internal set; }

		[JsonProperty("numReplies")]
		public int NumReplies { get; internal set; }

		[JsonProperty("isReply")]
		public bool IsReply { get; internal set; }

		/// <summary>
		/// A plain int: a reply whose JSON has no "parentId" reads as 0.
		/// </summary>
		[JsonProperty("parentId")]
		public int ParentId { get; internal set; }

		/// <summary>
		/// Kept as the number the server sends, not turned into a bool.
		/// </summary>
		[JsonProperty("isOffensive")]
		public int IsOffensive { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public MessageReplyData()
		{ }
	}
}
