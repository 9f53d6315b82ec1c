using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Reply to adding stories to the library.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class AddToLibraryResponseData
		: ResponseBase
	{
		[JsonProperty("results")]
		public AddToLibraryResultsData Results { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public AddToLibraryResponseData()
		{ }
	}
}
