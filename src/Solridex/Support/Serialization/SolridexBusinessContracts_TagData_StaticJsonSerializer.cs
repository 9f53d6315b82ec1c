using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using System.Collections.Generic;
using System;
namespace Solridex.Support.Serialization
{
    [System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_TagData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.TagData>
    {
        public SolridexBusinessContracts_TagData_StaticJsonSerializer() : base(forMemberNames:false) { }
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.TagData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_TagData_StaticJsonSerializer()); }
        }
        protected override void ReadProperty(global::Solridex.Business.Contracts.TagData entity, string propertyName, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            switch(_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                {
                    ReadCountValue(entity, reader, out overChar);
                    return;
                }
                case 1:
                {
                    ReadIdValue(entity, reader, out overChar);
                    return;
                }
                case 2:
                {
                    ReadNameValue(entity, reader, out overChar);
                    return;
                }
                case 3:
                {
                    ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                }
                case 4:
                {
                    ReadCodeValue(entity, reader, out overChar);
                    return;
                }
                case 5:
                {
                    ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                }
                case 6:
                {
                    ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                }
                case 7:
                {
                    ReadErrorValue(entity, reader, out overChar);
                    return;
                }
                case 8:
                {
                    ReadResultValue(entity, reader, out overChar);
                    return;
                }
                default:
                {
                    reader.SkipItem(out overChar);
                    return;
                }
            }
        }
        private void ReadCountValue(global::Solridex.Business.Contracts.TagData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Count = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadIdValue(global::Solridex.Business.Contracts.TagData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadNameValue(global::Solridex.Business.Contracts.TagData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Name = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.TagData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadCodeValue(global::Solridex.Business.Contracts.TagData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.TagData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.TagData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorValue(global::Solridex.Business.Contracts.TagData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadResultValue(global::Solridex.Business.Contracts.TagData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        protected override void SerializeCore(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.TagData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            using (var jsonWriterExtension = writer.OpenObject())
            {
                var toSerialize112 = entity.Count;
                jsonWriterExtension.WritePropertyName("count");
                writer.Write((long)toSerialize112);
                var toSerialize113 = entity.Id;
                if (toSerialize113 != null)
                {
                    jsonWriterExtension.WritePropertyName("id");
                    writer.WriteStringValue(toSerialize113);
                }
                var toSerialize114 = entity.Name;
                if (toSerialize114 != null)
                {
                    jsonWriterExtension.WritePropertyName("name");
                    writer.WriteStringValue(toSerialize114);
                }
                var toSerialize115 = entity.ResponseMessage;
                if (toSerialize115 != null)
                {
                    jsonWriterExtension.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, toSerialize115);
                }
                var toSerialize116 = entity.Code;
                if (toSerialize116 != null)
                {
                    jsonWriterExtension.WritePropertyName("code");
                    writer.Write((long)toSerialize116.Value);
                }
                var toSerialize117 = entity.ErrorType;
                if (toSerialize117 != null)
                {
                    jsonWriterExtension.WritePropertyName("error_type");
                    writer.WriteStringValue(toSerialize117);
                }
                var toSerialize118 = entity.ErrorCode;
                if (toSerialize118 != null)
                {
                    jsonWriterExtension.WritePropertyName("error_code");
                    writer.Write((long)toSerialize118.Value);
                }
                var toSerialize119 = entity.Error;
                if (toSerialize119 != null)
                {
                    jsonWriterExtension.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, toSerialize119);
                }
                var toSerialize120 = entity.Result;
                if (toSerialize120 != null)
                {
                    jsonWriterExtension.WritePropertyName("result");
                    writer.WriteStringValue(toSerialize120);
                }
            }
        }
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(9, StringComparer.OrdinalIgnoreCase)
        {
            { "COUNT", 0 },
            { "ID", 1 },
            { "NAME", 2 },
            { "MESSAGE", 3 },
            { "CODE", 4 },
            { "ERROR_TYPE", 5 },
            { "ERROR_CODE", 6 },
            { "ERROR", 7 },
            { "RESULT", 8 },
        };
        private static Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.TagData> _instance = null;
    }
}
