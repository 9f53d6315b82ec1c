namespace Solridex.Business.Contracts
{
	/// <summary>
	/// The value of the "message" key of a reply. Depending on the endpoint it is error text
	/// (<see cref="TextualResponseMessage"/>) or an object (<see cref="MessageResponseMessage"/>);
	/// <see cref="ResponseMessageBaseSerializer"/> picks the derived type.
	/// </summary>
	[velneNex.Umbrella.Immutable]
	[velneNex.Umbrella.InternalsWriteableFrom("Solridex.Support.Serialization")]
	public class ResponseMessageBase
	{
		/// <summary>
		/// Parameterless constructor used when deserializing from JSON.
		/// </summary>
		public ResponseMessageBase()
		{ }
	}
}
