using Newtonsoft.Json;
using System.Diagnostics.CodeAnalysis;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Text location data returned after editing a story part; both values come straight from the
	/// reply.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class EditStoryTextUrlData
	{
		/// <summary>
		/// Story text
		/// </summary>
		[JsonProperty("text")]
		public string Text { get; internal set; }

		/// <summary>
		/// Refresh token for that part
		/// </summary>
		[JsonProperty("refresh_token")]
		public string RefreshToken { get; internal set; }
	}
}
