using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using System.Collections.Generic;
using System;
namespace Solridex.Support.Serialization
{
    [System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ElementCategoryData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.ElementCategoryData>
    {
        public SolridexBusinessContracts_ElementCategoryData_StaticJsonSerializer() : base(forMemberNames:false) { }
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ElementCategoryData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_ElementCategoryData_StaticJsonSerializer()); }
        }
        protected override void ReadProperty(global::Solridex.Business.Contracts.ElementCategoryData entity, string propertyName, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            switch(_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                {
                    ReadTextValue(entity, reader, out overChar);
                    return;
                }
                case 1:
                {
                    ReadLinkValue(entity, reader, out overChar);
                    return;
                }
                default:
                {
                    reader.SkipItem(out overChar);
                    return;
                }
            }
        }
        private void ReadTextValue(global::Solridex.Business.Contracts.ElementCategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Text = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadLinkValue(global::Solridex.Business.Contracts.ElementCategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Link = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        protected override void SerializeCore(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.ElementCategoryData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            using (var jsonWriterExtension = writer.OpenObject())
            {
                var toSerialize129 = entity.Text;
                if (toSerialize129 != null)
                {
                    jsonWriterExtension.WritePropertyName("text");
                    writer.WriteStringValue(toSerialize129);
                }
                var toSerialize130 = entity.Link;
                if (toSerialize130 != null)
                {
                    jsonWriterExtension.WritePropertyName("link");
                    writer.WriteStringValue(toSerialize130);
                }
            }
        }
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
        {
            { "TEXT", 0 },
            { "LINK", 1 },
        };
        private static Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ElementCategoryData> _instance = null;
    }
}
