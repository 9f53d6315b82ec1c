using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A reply that only confirms success or reports an error.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ResponseSuccessConfirmationData
		: ResponseBase
	{
		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public ResponseSuccessConfirmationData()
		{ }
	}
}
