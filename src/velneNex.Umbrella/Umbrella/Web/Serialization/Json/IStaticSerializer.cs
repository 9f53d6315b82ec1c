/*
 * Untyped JSON serializers, a typed variant whose Deserialize hides the untyped one to return T,
 * and a provider that returns one per type.
 */
namespace Umbrella.Web.Serialization.Json
{
	public interface IStaticSerializer
	{
		void Serialize(JsonWriter writer, object value);
		object Deserialize(JsonReader reader, char firstChar, out char? overChar);
	}

	public interface IStaticSerializerProvider
	{
		IStaticSerializer Get<T>();
	}

	public interface IStaticSerializer<T>: IStaticSerializer
	{
		void Serialize(JsonWriter writer, T value);
		new T Deserialize(JsonReader reader, char firstChar, out char? overChar);
	}
}
