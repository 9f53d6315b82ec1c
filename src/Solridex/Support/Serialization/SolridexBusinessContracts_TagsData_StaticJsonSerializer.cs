using Solridex.Business.Contracts;

using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_TagsData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.TagsData>
    {
        public static IStaticSerializer<Solridex.Business.Contracts.TagsData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_TagsData_StaticJsonSerializer()); }
        }
        private static IStaticSerializer<Solridex.Business.Contracts.TagsData> _instance = null;

        public SolridexBusinessContracts_TagsData_StaticJsonSerializer() : base(false) { }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(8, StringComparer.OrdinalIgnoreCase)
        {
             {"NEXTURL", 0}
            ,{"TAGS", 1}
            ,{"MESSAGE", 2}
            ,{"CODE", 3}
            ,{"ERROR_TYPE", 4}
            ,{"ERROR_CODE", 5}
            ,{"ERROR", 6}
            ,{"RESULT", 7}
        };

        protected override void ReadProperty(Solridex.Business.Contracts.TagsData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    this.ReadNextUrlValue(entity, reader, out overChar);
                    break;
                case 1:
                    this.ReadTagsValue(entity, reader, out overChar);
                    break;
                case 2:
                    this.ReadResponseMessageValue(entity, reader, out overChar);
                    break;
                case 3:
                    this.ReadCodeValue(entity, reader, out overChar);
                    break;
                case 4:
                    this.ReadErrorTypeValue(entity, reader, out overChar);
                    break;
                case 5:
                    this.ReadErrorCodeValue(entity, reader, out overChar);
                    break;
                case 6:
                    this.ReadErrorValue(entity, reader, out overChar);
                    break;
                case 7:
                    this.ReadResultValue(entity, reader, out overChar);
                    break;
                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        private void ReadNextUrlValue(Solridex.Business.Contracts.TagsData entity, JsonReader reader, out char? overChar)
        {
            entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadTagsValue(Solridex.Business.Contracts.TagsData entity, JsonReader reader, out char? overChar)
        {
            switch (reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar))
            {
                case JsonReaderExtension.CollectionType.SingleItem:
                    var item = new List<TagData>();

                    var arrayObj = Solridex.Support.Serialization.SolridexBusinessContracts_TagData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                    item.Add(arrayObj);
                    entity.Tags = item.ToArray();
                    break;

                case JsonReaderExtension.CollectionType.Collection:
                    var listToCollectionItem = new List<TagData>();
                    Solridex.Business.Contracts.TagData collectionItemToList = null;

                    while (reader.MoveToNextCollectionItem(ref overChar))
                    {
                        collectionItemToList = Solridex.Support.Serialization.SolridexBusinessContracts_TagData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                        listToCollectionItem.Add(collectionItemToList);
                    }

                    entity.Tags = listToCollectionItem.ToArray();
                    break;
            }
        }
        private void ReadResponseMessageValue(Solridex.Business.Contracts.TagsData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadCodeValue(Solridex.Business.Contracts.TagsData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorTypeValue(Solridex.Business.Contracts.TagsData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorCodeValue(Solridex.Business.Contracts.TagsData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorValue(Solridex.Business.Contracts.TagsData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadResultValue(Solridex.Business.Contracts.TagsData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.TagsData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
            }
            else using (var objWriter = writer.OpenObject())
            {
                var currentValueToNextUrl = entity.NextUrl;
                if (currentValueToNextUrl != null)
                {
                    objWriter.WritePropertyName("nextUrl");
                    writer.WriteStringValue(currentValueToNextUrl);
                }

                var currentValueToTags = entity.Tags;
                if (currentValueToTags != null)
                {
                    objWriter.WritePropertyName("tags");
                    writer.Write('[');
                    using (var enumerator = ((IEnumerable<TagData>)currentValueToTags).GetEnumerator())
                        if (enumerator.MoveNext())
                        {
                            var currentValue = enumerator.Current;
                            if (currentValue == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                Solridex.Support.Serialization.SolridexBusinessContracts_TagData_StaticJsonSerializer.Instance.Serialize(writer, currentValue);
                            }

                            while (enumerator.MoveNext())
                            {
                                writer.Write(',');
                                currentValue = enumerator.Current;
                                if (currentValue == null)
                                {
                                    writer.WriteNullValue();
                                }
                                else
                                {
                                    Solridex.Support.Serialization.SolridexBusinessContracts_TagData_StaticJsonSerializer.Instance.Serialize(writer, currentValue);
                                }
                            }
                        }

                    writer.Write(']');
                }

                var currentValueToResponseMessage = entity.ResponseMessage;
                if (currentValueToResponseMessage != null)
                {
                    objWriter.WritePropertyName("message");

                    Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, currentValueToResponseMessage);
                }

                var currentValueToCode = entity.Code;
                if (currentValueToCode != null)
                {
                    objWriter.WritePropertyName("code");
                    writer.Write(currentValueToCode.Value);
                }

                var currentValueToErrorType = entity.ErrorType;
                if (currentValueToErrorType != null)
                {
                    objWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(currentValueToErrorType);
                }

                var currentValueToErrorCode = entity.ErrorCode;
                if (currentValueToErrorCode != null)
                {
                    objWriter.WritePropertyName("error_code");
                    writer.Write(currentValueToErrorCode.Value);
                }

                var currentValueToError = entity.Error;
                if (currentValueToError != null)
                {
                    objWriter.WritePropertyName("error");

                    Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, currentValueToError);
                }

                var currentValueToResult = entity.Result;
                if (currentValueToResult != null)
                {
                    objWriter.WritePropertyName("result");
                    writer.WriteStringValue(currentValueToResult);
                }
            }
        }
    }
}
