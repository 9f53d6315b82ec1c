using Umbrella.Web.Serialization.Json;

namespace Solridex.Business.Contracts
{
	/// <summary>
	/// Reads the "error" key of a reply, which is either a plain string (a simple message) or an
	/// object with message, code, error_type and error_code.
	/// </summary>
	public class ResponseErrorDataSerializer : ICustomTypeSerializer<ResponseErrorData>
	{
		public ResponseErrorData Read(JsonReader reader, char firstChar, out char? overChar, IStaticSerializerProvider staticSerializerProvider)
		{
			if (firstChar == '{')
			{
				return (ResponseErrorData)staticSerializerProvider.Get<ResponseErrorData>().Deserialize(reader, firstChar, out overChar);
			}

			// A string, or the null literal (no error).
			var text = (string)staticSerializerProvider.Get<string>().Deserialize(reader, firstChar, out overChar);
			return text == null ? null : new ResponseErrorData(text);
		}

		public void Write(JsonWriter writer, ResponseErrorData value, IStaticSerializerProvider staticSerializerProvider)
		{
			if (value == null)
			{
				writer.WriteNullValue();
			}
			else if (value.IsSimpleMessage)
			{
				staticSerializerProvider.Get<string>().Serialize(writer, value.Message);
			}
			else
			{
				staticSerializerProvider.Get<ResponseErrorData>().Serialize(writer, value);
			}
		}
	}
}
