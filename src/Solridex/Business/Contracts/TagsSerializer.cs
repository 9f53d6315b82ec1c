/*
 * Reads a tag list that may arrive as a JSON array or as one string, and Write always emits it
 * back as an array.
 */
using Umbrella.Web.Serialization.Json;

namespace Solridex.Business.Contracts
{
    public class TagsSerializer : ICustomTypeSerializer<string[]>
    {
        public string[] Read(JsonReader reader, char firstChar, out char? overChar, IStaticSerializerProvider staticSerializerProvider)
        {
            // A leading quote means the string form, split on single spaces: "a b" gives two tags,
            // and "a  b" gives three, with an empty one in the middle.
            return firstChar == '"' ? ((string)staticSerializerProvider.Get<string>().Deserialize(reader, firstChar, out overChar)).Split(new[] { ' ' }) : (string[])staticSerializerProvider.Get<string[]>().Deserialize(reader, firstChar, out overChar);
        }

        public void Write(JsonWriter writer, string[] value, IStaticSerializerProvider staticSerializerProvider)
        {
            staticSerializerProvider.Get<string[]>().Serialize(writer, value);
        }
    }
}
