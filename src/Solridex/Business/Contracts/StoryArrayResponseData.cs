using System.Diagnostics.CodeAnalysis;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// An array response object for StoryData.
	/// </summary>
	[SuppressMessage("velnenex.Usage", "NV0067", Justification = "Simple typed version of base class with no extra member declaration")]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	[Umbrella.Web.Serialization.Json.CustomDeserializer(typeof(StoryArrayResponseDataSerializer))]
	public class StoryArrayResponseData
		: ArrayResponseData<StoryData>
	{
	}
}
