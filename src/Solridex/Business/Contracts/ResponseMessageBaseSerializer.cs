using Umbrella.Web.Serialization.Json;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Reads the "message" key of a reply: a string gives a <see cref="TextualResponseMessage"/>,
	/// an object a <see cref="MessageResponseMessage"/>, null gives null.
	/// </summary>
	public class ResponseMessageBaseSerializer : ICustomTypeSerializer<ResponseMessageBase>
	{
		public ResponseMessageBase Read(JsonReader reader, char firstChar, out char? overChar, IStaticSerializerProvider staticSerializerProvider)
		{
			if (firstChar == '{')
			{
				var message = (MessageData)staticSerializerProvider.Get<MessageData>().Deserialize(reader, firstChar, out overChar);
				return message == null ? null : new MessageResponseMessage(message);
			}

			// Strings, and the null literal, which the string reader turns into null. Any other
			// scalar is kept as its text.
			var text = (string)staticSerializerProvider.Get<string>().Deserialize(reader, firstChar, out overChar);
			return text == null ? null : new TextualResponseMessage(text);
		}

		public void Write(JsonWriter writer, ResponseMessageBase value, IStaticSerializerProvider staticSerializerProvider)
		{
			var textual = value as TextualResponseMessage;
			if (textual != null)
			{
				staticSerializerProvider.Get<string>().Serialize(writer, textual.ErrorMessage);
				return;
			}

			var message = value as MessageResponseMessage;
			if (message != null)
			{
				staticSerializerProvider.Get<MessageData>().Serialize(writer, message.Message);
				return;
			}

			writer.WriteNullValue();
		}
	}
}
