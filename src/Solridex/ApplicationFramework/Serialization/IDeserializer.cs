using System.IO;

namespace ApplicationFramework.Serialization
{
	/// <summary>
	/// Interface that exposes a deserialization mechanism.
	/// </summary>
	public interface IDeserializer<T>
	{
		/// <summary>
		/// Deserializes the object received in the message.
		/// </summary>
		/// <param name="stream">The stream containing the serialized object.</param>
		T Deserialize(Stream stream);
	}
}
