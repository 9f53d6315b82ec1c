/*
 * Holds the profile fields of a message's sender or recipient, mapped by JSON key and read-only
 * outside this assembly.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The sender or recipient of a message.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class FromData
	{
		[JsonProperty("name")]
		public string Name { get; internal set; }

		[JsonProperty("realname")]
		public string Realname { get; internal set; }

		[JsonProperty("avatar")]
		public string Avatar { get; internal set; }

		/// <summary>
		/// False when the reply has no "isActive".
		/// </summary>
		[JsonProperty("isActive")]
		public bool IsActive { get; internal set; }

		public FromData()
		{ }
	}
}
