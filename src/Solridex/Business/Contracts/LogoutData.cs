using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Reply to closing the session.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class LogoutData
		: ResponseBase
	{
		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public LogoutData()
		{ }
	}
}
