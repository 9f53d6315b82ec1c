using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using System.Collections.Generic;
using System;
namespace Solridex.Support.Serialization
{
    [System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ModulesData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.ModulesData>
    {
        public SolridexBusinessContracts_ModulesData_StaticJsonSerializer() : base(forMemberNames:false) { }
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ModulesData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_ModulesData_StaticJsonSerializer()); }
        }
        protected override void ReadProperty(global::Solridex.Business.Contracts.ModulesData entity, string propertyName, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            switch(_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                {
                    ReadModulesValue(entity, reader, out overChar);
                    return;
                }
                case 1:
                {
                    ReadNextUrlValue(entity, reader, out overChar);
                    return;
                }
                case 2:
                {
                    ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                }
                case 3:
                {
                    ReadCodeValue(entity, reader, out overChar);
                    return;
                }
                case 4:
                {
                    ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                }
                case 5:
                {
                    ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                }
                case 6:
                {
                    ReadErrorValue(entity, reader, out overChar);
                    return;
                }
                case 7:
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
        private void ReadModulesValue(global::Solridex.Business.Contracts.ModulesData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType collectionType;
            collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)
            {
                var list = new System.Collections.Generic.List<global::Solridex.Business.Contracts.ModuleData>();
                var value = (global::Solridex.Business.Contracts.ModuleData)null;
                value = SolridexBusinessContracts_ModuleData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                list.Add(value);
                entity.Modules = list.ToArray();
                return;
            }
            else if (collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)
            {
                var list = new System.Collections.Generic.List<global::Solridex.Business.Contracts.ModuleData>();
                var value = (global::Solridex.Business.Contracts.ModuleData)null;
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    value = SolridexBusinessContracts_ModuleData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    list.Add(value);
                }
                entity.Modules = list.ToArray();
                return;
            }
        }
        private void ReadNextUrlValue(global::Solridex.Business.Contracts.ModulesData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.ModulesData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadCodeValue(global::Solridex.Business.Contracts.ModulesData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.ModulesData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.ModulesData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorValue(global::Solridex.Business.Contracts.ModulesData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadResultValue(global::Solridex.Business.Contracts.ModulesData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        protected override void SerializeCore(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.ModulesData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            using (var jsonWriterExtension = writer.OpenObject())
            {
                var toSerialize80 = entity.Modules;
                if (toSerialize80 != null)
                {
                    jsonWriterExtension.WritePropertyName("modules");
                    writer.Write('[');
                    var enumerator81 = toSerialize80.GetEnumerator();
                    if (enumerator81.MoveNext())
                    {
                        var item82 = (global::Solridex.Business.Contracts.ModuleData)enumerator81.Current;
                        if (item82 == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_ModuleData_StaticJsonSerializer.Instance.Serialize(writer, item82);
                        }
                        while (enumerator81.MoveNext())
                        {
                            writer.Write(',');
                            var item83 = (global::Solridex.Business.Contracts.ModuleData)enumerator81.Current;
                            if (item83 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_ModuleData_StaticJsonSerializer.Instance.Serialize(writer, item83);
                            }
                        }
                    }
                    writer.Write(']');
                }
                var toSerialize84 = entity.NextUrl;
                if (toSerialize84 != null)
                {
                    jsonWriterExtension.WritePropertyName("nextUrl");
                    writer.WriteStringValue(toSerialize84);
                }
                var toSerialize85 = entity.ResponseMessage;
                if (toSerialize85 != null)
                {
                    jsonWriterExtension.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, toSerialize85);
                }
                var toSerialize86 = entity.Code;
                if (toSerialize86 != null)
                {
                    jsonWriterExtension.WritePropertyName("code");
                    writer.Write((long)toSerialize86.Value);
                }
                var toSerialize87 = entity.ErrorType;
                if (toSerialize87 != null)
                {
                    jsonWriterExtension.WritePropertyName("error_type");
                    writer.WriteStringValue(toSerialize87);
                }
                var toSerialize88 = entity.ErrorCode;
                if (toSerialize88 != null)
                {
                    jsonWriterExtension.WritePropertyName("error_code");
                    writer.Write((long)toSerialize88.Value);
                }
                var toSerialize89 = entity.Error;
                if (toSerialize89 != null)
                {
                    jsonWriterExtension.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, toSerialize89);
                }
                var toSerialize90 = entity.Result;
                if (toSerialize90 != null)
                {
                    jsonWriterExtension.WritePropertyName("result");
                    writer.WriteStringValue(toSerialize90);
                }
            }
        }
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(8, StringComparer.OrdinalIgnoreCase)
        {
            { "MODULES", 0 },
            { "NEXTURL", 1 },
            { "MESSAGE", 2 },
            { "CODE", 3 },
            { "ERROR_TYPE", 4 },
            { "ERROR_CODE", 5 },
            { "ERROR", 6 },
            { "RESULT", 7 },
        };
        private static Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ModulesData> _instance = null;
    }
}
