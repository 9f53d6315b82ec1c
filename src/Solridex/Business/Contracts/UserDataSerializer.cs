/*
 * Converts the user key of a story to and from UserData, accepting a bare string as a shorthand on
 * input, while Write always emits the object form.
 */
using Umbrella.Web.Serialization.Json;

namespace Solridex.Business.Contracts
{
    public class UserDataSerializer : ICustomTypeSerializer<UserData>
    {
        public UserData Read(JsonReader reader, char firstChar, out char? overChar, IStaticSerializerProvider staticSerializerProvider)
        {
            // A leading quote marks a string: "u1" becomes a UserData whose only field is Username
            // u1, and anything else is read as a full object.
            return firstChar == '"' ? new UserData((string)staticSerializerProvider.Get<string>().Deserialize(reader, firstChar, out overChar)) : (UserData)staticSerializerProvider.Get<UserData>().Deserialize(reader, firstChar, out overChar);
        }

        public void Write(JsonWriter writer, UserData value, IStaticSerializerProvider staticSerializerProvider)
        {
            staticSerializerProvider.Get<UserData>().Serialize(writer, value);
        }
    }
}
