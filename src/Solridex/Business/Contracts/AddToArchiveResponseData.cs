using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Reply to moving stories from the library to the archive.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class AddToArchiveResponseData
		: ResponseBase
	{
		[JsonProperty("results")]
		public AddToArchiveResultsData Results { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public AddToArchiveResponseData()
		{ }
	}
}
