using System;
using System.CodeDom.Compiler;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
    [GeneratedCode("Umbrella", "2.1.0.8493")]
    internal sealed class SolridexBusinessContracts_DiscoverSectionArrayResponseDataSerializer_CustomSerializer
        : IStaticSerializer<global::Solridex.Business.Contracts.DiscoverSectionArrayResponseData>, IStaticSerializer
    {
        private static IStaticSerializer<global::Solridex.Business.Contracts.DiscoverSectionArrayResponseData> _instance;
        private IStaticSerializerProvider _staticSerializers;
        private ICustomTypeSerializer<global::Solridex.Business.Contracts.DiscoverSectionArrayResponseData> _serializer;

        internal static IStaticSerializer<global::Solridex.Business.Contracts.DiscoverSectionArrayResponseData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_DiscoverSectionArrayResponseDataSerializer_CustomSerializer()); }
        }

        private SolridexBusinessContracts_DiscoverSectionArrayResponseDataSerializer_CustomSerializer()
        {
            _serializer = new global::Solridex.Business.Contracts.DiscoverSectionArrayResponseDataSerializer();
            _staticSerializers = JsonStaticSerializer.Instance;
            if (_staticSerializers == null) throw new InvalidOperationException("Static serializers are not initialized. You must use Solridex.Support.Serialization.JsonStaticSerializer for custom deserialization.");
        }

        void IStaticSerializer.Serialize(JsonWriter writer, object value)
        {
            _serializer.Write(writer, (global::Solridex.Business.Contracts.DiscoverSectionArrayResponseData)value, _staticSerializers);
        }

        void IStaticSerializer<global::Solridex.Business.Contracts.DiscoverSectionArrayResponseData>.Serialize(JsonWriter writer, global::Solridex.Business.Contracts.DiscoverSectionArrayResponseData value)
        {
            _serializer.Write(writer, value, _staticSerializers);
        }

        object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
        {
            return _serializer.Read(reader, firstChar, out overChar, _staticSerializers);
        }

        global::Solridex.Business.Contracts.DiscoverSectionArrayResponseData IStaticSerializer<global::Solridex.Business.Contracts.DiscoverSectionArrayResponseData>.Deserialize(JsonReader reader, char firstChar, out char? overChar)
        {
            return _serializer.Read(reader, firstChar, out overChar, _staticSerializers);
        }
    }
}
