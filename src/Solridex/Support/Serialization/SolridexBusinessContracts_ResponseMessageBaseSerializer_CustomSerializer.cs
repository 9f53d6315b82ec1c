using System;
using System.CodeDom.Compiler;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
    [GeneratedCode("Umbrella", "2.1.0.8493")]
    internal sealed class SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer
        : IStaticSerializer<global::Solridex.Business.Contracts.ResponseMessageBase>, IStaticSerializer
    {
        private static IStaticSerializer<global::Solridex.Business.Contracts.ResponseMessageBase> _instance;
        private IStaticSerializerProvider _staticSerializers;
        private ICustomTypeSerializer<global::Solridex.Business.Contracts.ResponseMessageBase> _serializer;

        internal static IStaticSerializer<global::Solridex.Business.Contracts.ResponseMessageBase> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer()); }
        }

        private SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer()
        {
            _serializer = new global::Solridex.Business.Contracts.ResponseMessageBaseSerializer();
            _staticSerializers = JsonStaticSerializer.Instance;
            if (_staticSerializers == null) throw new InvalidOperationException("Static serializers are not initialized. You must use Solridex.Support.Serialization.JsonStaticSerializer for custom deserialization.");
        }

        void IStaticSerializer.Serialize(JsonWriter writer, object value)
        {
            _serializer.Write(writer, (global::Solridex.Business.Contracts.ResponseMessageBase)value, _staticSerializers);
        }

        void IStaticSerializer<global::Solridex.Business.Contracts.ResponseMessageBase>.Serialize(JsonWriter writer, global::Solridex.Business.Contracts.ResponseMessageBase value)
        {
            _serializer.Write(writer, value, _staticSerializers);
        }

        object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
        {
            return _serializer.Read(reader, firstChar, out overChar, _staticSerializers);
        }

        global::Solridex.Business.Contracts.ResponseMessageBase IStaticSerializer<global::Solridex.Business.Contracts.ResponseMessageBase>.Deserialize(JsonReader reader, char firstChar, out char? overChar)
        {
            return _serializer.Read(reader, firstChar, out overChar, _staticSerializers);
        }
    }
}
