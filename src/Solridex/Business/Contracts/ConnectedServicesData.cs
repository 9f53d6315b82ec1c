/*
 * Tells which social accounts are linked to a user, with one flag per service read from its JSON
 * key.
 */
using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The social accounts linked to a user.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ConnectedServicesData
	{
		/// <summary>
		/// False when the key is absent, since no other default is set.
		/// </summary>
		[JsonProperty("facebook")]
		public bool HasFacebook { get; internal set; }

		[JsonProperty("twitter")]
		public bool HasTwitter { get; internal set; }

		public ConnectedServicesData()
		{ }
	}
}
