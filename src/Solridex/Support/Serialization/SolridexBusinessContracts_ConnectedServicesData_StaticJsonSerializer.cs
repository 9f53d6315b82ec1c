using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using System.Collections.Generic;
using System;
namespace Solridex.Support.Serialization
{
    [System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ConnectedServicesData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.ConnectedServicesData>
    {
        public SolridexBusinessContracts_ConnectedServicesData_StaticJsonSerializer() : base(forMemberNames:false) { }
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ConnectedServicesData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_ConnectedServicesData_StaticJsonSerializer()); }
        }
        protected override void ReadProperty(global::Solridex.Business.Contracts.ConnectedServicesData entity, string propertyName, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            switch(_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                {
                    ReadHasFacebookValue(entity, reader, out overChar);
                    return;
                }
                case 1:
                {
                    ReadHasTwitterValue(entity, reader, out overChar);
                    return;
                }
                default:
                {
                    reader.SkipItem(out overChar);
                    return;
                }
            }
        }
        private void ReadHasFacebookValue(global::Solridex.Business.Contracts.ConnectedServicesData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.HasFacebook = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadHasTwitterValue(global::Solridex.Business.Contracts.ConnectedServicesData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.HasTwitter = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        protected override void SerializeCore(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.ConnectedServicesData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            using (var jsonWriterExtension = writer.OpenObject())
            {
                var toSerialize26 = entity.HasFacebook;
                jsonWriterExtension.WritePropertyName("facebook");
                writer.Write(toSerialize26);
                var toSerialize27 = entity.HasTwitter;
                jsonWriterExtension.WritePropertyName("twitter");
                writer.Write(toSerialize27);
            }
        }
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
        {
            { "FACEBOOK", 0 },
            { "TWITTER", 1 },
        };
        private static Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ConnectedServicesData> _instance = null;
    }
}
