namespace Solridex.Business.Contracts
{
	/// <summary>
	/// A "message" sent as an object: the parent message of a board thread (see
	/// <see cref="PublicMessageThreadData.Message"/>).
	/// </summary>
	[velneNex.Umbrella.Immutable]
	public class MessageResponseMessage : ResponseMessageBase
	{
		public MessageResponseMessage(MessageData message)
		{
			Message = message;
		}

		public MessageData Message { get; }
	}
}
