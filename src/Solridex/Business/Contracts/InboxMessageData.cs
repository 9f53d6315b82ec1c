using Newtonsoft.Json;
using velneNex.Umbrella.Extensions;
using Windows.UI.Xaml.Data;
using System;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// One inbox thread: the latest message, its sender and the unread count.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class InboxMessageData
	{
		/// <summary>
		/// Get the most recent message.
		/// </summary>
		[JsonProperty("recentMessage")]
		public MessageData RecentMessage { get; internal set; }

		/// <summary>
		/// Gets the number of unread messages for the sender.
		/// </summary>
		[JsonProperty("unread")]
		public int Unread { get; internal set; }

		/// <summary>
		/// Gets a value indicating whether this message has unread message.
		/// </summary>
		public bool HasUnread
		{
			// A zero or negative count reads as nothing unread.
			get { return Unread > 0; }
		}

		/// <summary>
		/// Gets the user sent from.
		/// </summary>
		[JsonProperty("user")]
		public FromData User { get; internal set; }

		/// <summary>
		/// Determines a hash code for the object.
		/// </summary>
		/// <returns>An int of the hash code</returns>
		public override int GetHashCode()
		{
			// Hashes only RecentMessage, the same single field Equals compares, so threads with
			// the same latest message hash alike.
			return RecentMessage?.GetHashCode() ?? 0;
		}

		/// <summary>
		/// Unread and User are left out, so a change in the unread count alone does not make two
		/// threads unequal.
		/// </summary>
		private static readonly Func<InboxMessageData, object[]> Fields =
			obj => new object[]
			{
				obj.RecentMessage
			};

		/// <summary>Determines if another object is equal to this object.</summary>
		/// <param name="obj">The object to compare to.</param>
		/// <returns>A bool indicating if two objects are equal</returns>
		public override bool Equals(object obj)
		{
			// Equality rests only on RecentMessage.
			return this.Equality().Equal(obj, Fields);
		}
	}
}
