using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_EditStoryGroupOperationResponseData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.EditStoryGroupOperationResponseData>
    {
        public SolridexBusinessContracts_EditStoryGroupOperationResponseData_StaticJsonSerializer() : base(false) { }

        public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.EditStoryGroupOperationResponseData> Instance => _instance ??= new SolridexBusinessContracts_EditStoryGroupOperationResponseData_StaticJsonSerializer();

        protected override void ReadProperty(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            string propertyName,
            JsonReader reader,
            out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0: // "COVER_URL"
                    ReadCoverValue(entity, reader, out overChar);
                    return;
                case 1: // "ID"
                    ReadStoryIdValue(entity, reader, out overChar);
                    return;
                case 2: // "ERRORS"
                    ReadErrorsValue(entity, reader, out overChar);
                    return;
                case 3: // "SUCCESS"
                    ReadIsOperationSuccessfulValue(entity, reader, out overChar);
                    return;
                case 4: // "ERROR_COUNT"
                    ReadErrorCountValue(entity, reader, out overChar);
                    return;
                case 5: // "MESSAGE"
                    ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                case 6: // "CODE"
                    ReadCodeValue(entity, reader, out overChar);
                    return;
                case 7: // "ERROR_TYPE"
                    ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                case 8: // "ERROR_CODE"
                    ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                case 9: // "ERROR"
                    ReadErrorValue(entity, reader, out overChar);
                    return;
                case 10: // "RESULT"
                    ReadResultValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }

        private void ReadCoverValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Cover = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadStoryIdValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.StoryId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorsValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var list = new List<Solridex.Business.Contracts.EditStoryErrorsData>();
                Solridex.Business.Contracts.EditStoryErrorsData typedValue = null;
                typedValue = SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                list.Add(typedValue);
                entity.Errors = list.ToArray();
            }
            else if (collectionType == JsonReaderExtension.CollectionType.Collection)
            {
                var list = new List<Solridex.Business.Contracts.EditStoryErrorsData>();
                Solridex.Business.Contracts.EditStoryErrorsData typedValue = null;
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    typedValue = SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    list.Add(typedValue);
                }
                entity.Errors = list.ToArray();
            }
        }

        private void ReadIsOperationSuccessfulValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.IsOperationSuccessful = reader.ReadNullableBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorCountValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.ErrorCount = (int)reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResponseMessageValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCodeValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorTypeValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorCodeValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResultValue(
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        protected override void SerializeCore(
            JsonWriter writer,
            Solridex.Business.Contracts.EditStoryGroupOperationResponseData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var objectWriter = writer.OpenObject())
            {
                var cover = entity.Cover;
                if (cover != null)
                {
                    objectWriter.WritePropertyName("cover_url");
                    writer.WriteStringValue(cover);
                }

                var storyId = entity.StoryId;
                if (storyId != null)
                {
                    objectWriter.WritePropertyName("id");
                    writer.WriteStringValue(storyId);
                }

                var errors = entity.Errors;
                if (errors != null)
                {
                    objectWriter.WritePropertyName("errors");
                    writer.Write('[');
                    var en0 = errors.GetEnumerator();
                    if (en0.MoveNext())
                    {
                        var item0 = en0.Current;
                        if (item0 == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Serialize(writer, item0);
                        }
                        while (en0.MoveNext())
                        {
                            writer.Write(',');
                            var item1 = en0.Current;
                            if (item1 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Serialize(writer, item1);
                            }
                        }
                    }
                    writer.Write(']');
                }

                var isOperationSuccessful = entity.IsOperationSuccessful;
                if (isOperationSuccessful != null)
                {
                    objectWriter.WritePropertyName("success");
                    writer.Write((bool)isOperationSuccessful);
                }

                objectWriter.WritePropertyName("error_count");
                writer.Write((int)entity.ErrorCount);

                var responseMessage = entity.ResponseMessage;
                if (responseMessage != null)
                {
                    objectWriter.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessage);
                }

                var code = entity.Code;
                if (code != null)
                {
                    objectWriter.WritePropertyName("code");
                    writer.Write((int)code);
                }

                var errorType = entity.ErrorType;
                if (errorType != null)
                {
                    objectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(errorType);
                }

                var errorCode = entity.ErrorCode;
                if (errorCode != null)
                {
                    objectWriter.WritePropertyName("error_code");
                    writer.Write((int)errorCode);
                }

                var error = entity.Error;
                if (error != null)
                {
                    objectWriter.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, error);
                }

                var result = entity.Result;
                if (result != null)
                {
                    objectWriter.WritePropertyName("result");
                    writer.WriteStringValue(result);
                }
            }
        }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(11, StringComparer.OrdinalIgnoreCase) {
            { "COVER_URL", 0 },
            { "ID", 1 },
            { "ERRORS", 2 },
            { "SUCCESS", 3 },
            { "ERROR_COUNT", 4 },
            { "MESSAGE", 5 },
            { "CODE", 6 },
            { "ERROR_TYPE", 7 },
            { "ERROR_CODE", 8 },
            { "ERROR", 9 },
            { "RESULT", 10 }
        };

        private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.EditStoryGroupOperationResponseData> _instance = null;
    }
}
