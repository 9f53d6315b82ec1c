/*
 * Holds one private or board message read from JSON, with its sender and recipient, reply counts
 * and the latest replies nested as MessageReplyData. Json.NET fills the internal setters through
 * the JsonProperty names, and the base type ResponseBase comes along with each message.
 */
using System;
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A private or public (board) message.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class MessageData
		: ResponseBase
	{
		[JsonProperty("id")]
		public int Id { get; internal set; }

		[JsonProperty("body")]
		public string Body { get; internal set; }

		/// <summary>
		/// Nullable, so a missing or null "createDate" reads as null rather than failing.
		/// </summary>
		[JsonProperty("createDate")]
		public DateTimeOffset? CreateDate { get; internal set; }

		[JsonProperty("from")]
		public FromData From { get; internal set; }

		/// <summary>
		/// Uses the same FromData shape as the sender.
		/// </summary>
		[JsonProperty("to")]
		public FromData To { get; internal set; }

		[JsonProperty("numReplies")]
		public int NumReplies { get; internal set; }

		[JsonProperty("isReply")]
		public bool IsReply { get; internal set; }

		/// <summary>
		/// Nullable here, so a top-level message without a parent reads as null. The same field on
		/// MessageReplyData is a plain int.
		/// </summary>
		[JsonProperty("parentId")]
		public int? ParentId { get; internal set; }

		[JsonProperty("broadcast")]
		public bool Broadcast { get; internal set; }

		/// <summary>
		/// Null when the JSON has no "latestReplies".
		/// </summary>
		[JsonProperty("latestReplies")]
		public MessageReplyData[] LatestReplies { get; internal set; }

		[JsonProperty("unread")]
		public bool Unread { get; internal set; }

		[JsonProperty("url")]
		public string Url { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public MessageData()
		{ }
	}
}
