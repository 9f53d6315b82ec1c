using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_UsersData_StaticJsonSerializer : StaticJsonSerializerBase<UsersData>
    {
        public SolridexBusinessContracts_UsersData_StaticJsonSerializer()
            :base(false)
        {
        }

        private static IStaticSerializer<UsersData> _instance = null;

        public static IStaticSerializer<UsersData> Instance
        {
            get
            {
                return _instance ?? (_instance = new SolridexBusinessContracts_UsersData_StaticJsonSerializer());
            }
        }

        private static readonly Dictionary<string, int> _propertyMap =
            new Dictionary<string, int>(9, StringComparer.OrdinalIgnoreCase)
                {{"USERS", 0},{"TOTAL", 1},{"NEXTURL", 2},{"MESSAGE", 3},{"CODE", 4},{"ERROR_TYPE", 5},{"ERROR_CODE", 6},{"ERROR", 7},{"RESULT", 8}};

        protected override void ReadProperty(UsersData entity,
                                                      string propertyName,
                                                      JsonReader reader,
                                                      out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadUsersValue(entity, reader, out overChar);
                    return;
                case 1:
                    ReadTotalValue(entity, reader, out overChar);
                    return;
                case 2:
                    ReadNextUrlValue(entity, reader, out overChar);
                    return;
                case 3:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                case 4:
                    ReadCodeValue(entity, reader, out overChar);
                    return;
                case 5:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                case 6:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                case 7:
                    ReadErrorValue(entity, reader, out overChar);
                    return;
                case 8:
                    ReadResultValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }
        
        private void ReadUsersValue(UsersData entity, JsonReader reader, out char? overChar)
        {
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);

            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var tmpEntity = new List<UserData>();
                UserData itemValue = null;

                itemValue = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                tmpEntity.Add(itemValue);

                entity.Users = tmpEntity.ToArray();
            }
            else if (collectionType == JsonReaderExtension.CollectionType.Collection)
            {
                var tmpEntity = new List<UserData>();
                UserData itemValue = null;

                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    itemValue = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    tmpEntity.Add(itemValue);
                }
                entity.Users = tmpEntity.ToArray();
            }
        }
        
        private void ReadTotalValue(UsersData entity, JsonReader reader, out char? overChar)
        {
            entity.Total = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadNextUrlValue(UsersData entity, JsonReader reader, out char? overChar)
        {
            entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResponseMessageValue(UsersData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader,reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCodeValue(UsersData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorTypeValue(UsersData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorCodeValue(UsersData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorValue(UsersData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader,reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResultValue(UsersData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        protected override void SerializeCore(JsonWriter writer, UsersData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                using (var objectWriter = writer.OpenObject())
                {
                    var usersValue = entity.Users;
                    if (usersValue != null)
                    {
                        objectWriter.WritePropertyName("users");
                        writer.Write('[');
                        using (var enumerator = ((IEnumerable<UserData>)usersValue).GetEnumerator())
                        {
                            if (enumerator.MoveNext())
                            {
                                var innerValue = enumerator.Current;
                                if (innerValue == null)
                                {
                                    writer.WriteNullValue();
                                }
                                else
                                {
                                    SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, innerValue);
                                }
                                while (enumerator.MoveNext())
                                {
                                    writer.Write(',');
                                    innerValue = enumerator.Current;
                                    if (innerValue == null)
                                    {
                                        writer.WriteNullValue();
                                    }
                                    else
                                    {
                                        SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, innerValue);
                                    }
                                }
                            }
                        }
                        writer.Write(']');
                    }
                    
                    var totalValue = entity.Total;
                    objectWriter.WritePropertyName("total");
                    writer.Write((long)totalValue);
                    
                    var next_UrlValue = entity.NextUrl;
                    if (next_UrlValue != null)
                    {
                        objectWriter.WritePropertyName("nextUrl");
                        writer.WriteStringValue(next_UrlValue);
                    }

                    var messageValue = entity.ResponseMessage;
                    if (messageValue != null)
                    {
                        objectWriter.WritePropertyName("message");
                        SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, messageValue);
                    }
                    
                    var codeValue = entity.Code;
                    if (codeValue != null)
                    {
                        objectWriter.WritePropertyName("code");
                        writer.Write((long)codeValue.Value);
                    }
                    
                    var error_TypeValue = entity.ErrorType;
                    if (error_TypeValue != null)
                    {
                        objectWriter.WritePropertyName("error_type");
                        writer.WriteStringValue(error_TypeValue);
                    }
                    
                    var error_CodeValue = entity.ErrorCode;
                    if (error_CodeValue != null)
                    {
                        objectWriter.WritePropertyName("error_code");
                        writer.Write((long)error_CodeValue.Value);
                    }
                    
                    var errorValue = entity.Error;
                    if (errorValue != null)
                    {
                        objectWriter.WritePropertyName("error");
                        SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, errorValue);
                    }

                    var resultValue = entity.Result;
                    if (resultValue != null)
                    {
                        objectWriter.WritePropertyName("result");
                        writer.WriteStringValue(resultValue);
                    }
                }
            }
        }
    }

    [GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_AddToArchiveResponseData_StaticJsonSerializer : StaticJsonSerializerBase<AddToArchiveResponseData>
    {
        public SolridexBusinessContracts_AddToArchiveResponseData_StaticJsonSerializer()
            :base(false)
        {
        }

        private static IStaticSerializer<AddToArchiveResponseData> _instance = null;

        public static IStaticSerializer<AddToArchiveResponseData> Instance
        {
            get
            {
                return _instance ?? (_instance = new SolridexBusinessContracts_AddToArchiveResponseData_StaticJsonSerializer());
            }
        }

        private static readonly Dictionary<string, int> _propertyMap =
            new Dictionary<string, int>(7, StringComparer.OrdinalIgnoreCase)
                {{"RESULTS", 0},{"MESSAGE", 1},{"CODE", 2},{"ERROR_TYPE", 3},{"ERROR_CODE", 4},{"ERROR", 5},{"RESULT", 6}};

        protected override void ReadProperty(AddToArchiveResponseData entity,
                                                      string propertyName,
                                                      JsonReader reader,
                                                      out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadResultsValue(entity, reader, out overChar);
                    return;
                case 1:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                case 2:
                    ReadCodeValue(entity, reader, out overChar);
                    return;
                case 3:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                case 4:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                case 5:
                    ReadErrorValue(entity, reader, out overChar);
                    return;
                case 6:
                    ReadResultValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }
        
        private void ReadResultsValue(AddToArchiveResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Results = SolridexBusinessContracts_AddToArchiveResultsData_StaticJsonSerializer.Instance.Deserialize(reader,reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResponseMessageValue(AddToArchiveResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader,reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCodeValue(AddToArchiveResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorTypeValue(AddToArchiveResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorCodeValue(AddToArchiveResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorValue(AddToArchiveResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader,reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResultValue(AddToArchiveResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        protected override void SerializeCore(JsonWriter writer, AddToArchiveResponseData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                using (var objectWriter = writer.OpenObject())
                {
                    var resultsValue = entity.Results;
                    if (resultsValue != null)
                    {
                        objectWriter.WritePropertyName("results");
                        SolridexBusinessContracts_AddToArchiveResultsData_StaticJsonSerializer.Instance.Serialize(writer, resultsValue);
                    }

                    var messageValue = entity.ResponseMessage;
                    if (messageValue != null)
                    {
                        objectWriter.WritePropertyName("message");
                        SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, messageValue);
                    }
                    
                    var codeValue = entity.Code;
                    if (codeValue != null)
                    {
                        objectWriter.WritePropertyName("code");
                        writer.Write((long)codeValue.Value);
                    }
                    
                    var error_TypeValue = entity.ErrorType;
                    if (error_TypeValue != null)
                    {
                        objectWriter.WritePropertyName("error_type");
                        writer.WriteStringValue(error_TypeValue);
                    }
                    
                    var error_CodeValue = entity.ErrorCode;
                    if (error_CodeValue != null)
                    {
                        objectWriter.WritePropertyName("error_code");
                        writer.Write((long)error_CodeValue.Value);
                    }
                    
                    var errorValue = entity.Error;
                    if (errorValue != null)
                    {
                        objectWriter.WritePropertyName("error");
                        SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, errorValue);
                    }

                    var resultValue = entity.Result;
                    if (resultValue != null)
                    {
                        objectWriter.WritePropertyName("result");
                        writer.WriteStringValue(resultValue);
                    }
                }
            }
        }
    }
}
