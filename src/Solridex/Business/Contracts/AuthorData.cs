using Windows.UI.Xaml.Data;
using Newtonsoft.Json;

namespace Solridex.Business.Contracts
{

	/// <summary>
	/// Author as nested in a comment; both values come straight from the reply and may be null.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class AuthorData
	{
		/// <summary>
		/// Readable name of the Author
		/// </summary>
		[JsonProperty("name")]
		public string AuthorName { get; internal set; }
		/// <summary>
		/// Url to avatar image.
		/// </summary>
		[JsonProperty("avatar")]
		public string Avatar { get; internal set; }
	}
}
