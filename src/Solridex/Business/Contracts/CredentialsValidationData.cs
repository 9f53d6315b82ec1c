using Newtonsoft.Json;
using Windows.UI.Xaml.Data;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Reply to the validation of a new user name, e-mail or password.
	/// </summary>
	[Bindable]
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class CredentialsValidationData
		: ResponseBase
	{
		[JsonProperty("fields")]
		public string[] FieldsInError { get; internal set; }

		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public CredentialsValidationData()
		{ }
	}
}
