using System;
using System.CodeDom.Compiler;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
    [GeneratedCode("Umbrella", "2.1.0.8493")]
    internal sealed class SolridexBusinessContracts_HtmlDecodeSerizaliser_CustomSerializer
        : IStaticSerializer<string>, IStaticSerializer
    {
        private static IStaticSerializer<string> _instance;
        private IStaticSerializerProvider _staticSerializers;
        private ICustomTypeSerializer<string> _serializer;

        internal static IStaticSerializer<string> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_HtmlDecodeSerizaliser_CustomSerializer()); }
        }

        private SolridexBusinessContracts_HtmlDecodeSerizaliser_CustomSerializer()
        {
            _serializer = new global::Solridex.Business.Contracts.HtmlDecodeSerizaliser();
            _staticSerializers = JsonStaticSerializer.Instance;
            if (_staticSerializers == null) throw new InvalidOperationException("Static serializers are not initialized. You must use Solridex.Support.Serialization.JsonStaticSerializer for custom deserialization.");
        }

        void IStaticSerializer.Serialize(JsonWriter writer, object value)
        {
            _serializer.Write(writer, (string)value, _staticSerializers);
        }

        void IStaticSerializer<string>.Serialize(JsonWriter writer, string value)
        {
            _serializer.Write(writer, value, _staticSerializers);
        }

        object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
        {
            return _serializer.Read(reader, firstChar, out overChar, _staticSerializers);
        }

        string IStaticSerializer<string>.Deserialize(JsonReader reader, char firstChar, out char? overChar)
        {
            return _serializer.Read(reader, firstChar, out overChar, _staticSerializers);
        }
    }
}
