/*
 * Reads and writes values of T as JSON, getting serializers for other types from a provider.
 */
namespace Umbrella.Web.Serialization.Json
{
	public interface ICustomTypeSerializer<T>
	{
		T Read(JsonReader reader, char firstChar, out char? overChar, IStaticSerializerProvider staticSerializerProvider);
		void Write(JsonWriter writer, T value, IStaticSerializerProvider staticSerializerProvider);
	}
}
