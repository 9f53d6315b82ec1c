namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A "message" sent as a plain string: the error text of a reply.
	/// </summary>
	[velneNex.Umbrella.Immutable]
	public class TextualResponseMessage : ResponseMessageBase
	{
		public TextualResponseMessage(string errorMessage)
		{
			ErrorMessage = errorMessage;
		}

		/// <summary>
		/// The text as sent.
		/// </summary>
		public string ErrorMessage { get; }
	}
}
