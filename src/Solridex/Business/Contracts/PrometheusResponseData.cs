using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Reply to a batch of analytics events.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class PrometheusResponseData
		: ResponseBase
	{
		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public PrometheusResponseData()
		{ }
	}
}
