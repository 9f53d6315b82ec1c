namespace Solridex.Support.Serialization {
    using velneNex.Umbrella.Extensions;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Globalization;
    using System.Linq;
    using Umbrella.Web.Serialization.Json;
    
    
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_FeedData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.FeedData> {
        
        private static IStaticSerializer<Solridex.Business.Contracts.FeedData> _instance = null;
        
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(13, StringComparer.OrdinalIgnoreCase) {
                {"ID", 0},
                {"TYPE", 1},
                {"CREATEDATE", 2},
                {"DATA", 3},
                {"GROUP_URL", 4},
                {"CHILDREN", 5},
                {"ISREAD", 6},
                {"MESSAGE", 7},
                {"CODE", 8},
                {"ERROR_TYPE", 9},
                {"ERROR_CODE", 10},
                {"ERROR", 11},
                {"RESULT", 12}};
        
        public SolridexBusinessContracts_FeedData_StaticJsonSerializer() : 
                base(false) {
        }
        
        public static IStaticSerializer<Solridex.Business.Contracts.FeedData> Instance {
            get {
                return _instance ?? (_instance = new SolridexBusinessContracts_FeedData_StaticJsonSerializer());
            }
        }
        
        protected override void ReadProperty(Solridex.Business.Contracts.FeedData entity, string propertyName, JsonReader reader, out char? overChar) {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
                case 0:
                    this.ReadIdValue(entity, reader, out overChar);
                    return;
                case 1:
                    this.ReadTypeValue(entity, reader, out overChar);
                    return;
                case 2:
                    this.ReadCreateDateValue(entity, reader, out overChar);
                    return;
                case 3:
                    this.ReadDataValue(entity, reader, out overChar);
                    return;
                case 4:
                    this.ReadGroupUrlValue(entity, reader, out overChar);
                    return;
                case 5:
                    this.ReadChildrenValue(entity, reader, out overChar);
                    return;
                case 6:
                    this.ReadIsReadValue(entity, reader, out overChar);
                    return;
                case 7:
                    this.ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                case 8:
                    this.ReadCodeValue(entity, reader, out overChar);
                    return;
                case 9:
                    this.ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                case 10:
                    this.ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                case 11:
                    this.ReadErrorValue(entity, reader, out overChar);
                    return;
                case 12:
                    this.ReadResultValue(entity, reader, out overChar);
                    return;
            }
            reader.SkipItem(out overChar);
        }
        
        private void ReadIdValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadTypeValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            string innerValue1 = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Type = SolridexBusinessContracts_FeedDataType_StaticConverter.FromString(innerValue1);
        }
        
        private void ReadCreateDateValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            string innerValue1 = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (!string.IsNullOrWhiteSpace(innerValue1)) {
                entity.CreateDate = new DateTimeOffset?(DateTimeOffset.Parse(innerValue1, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None));
            }
        }
        
        private void ReadDataValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            entity.Data = SolridexBusinessContracts_FeedContentData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadGroupUrlValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            entity.GroupUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadChildrenValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            JsonReaderExtension.CollectionType valueType1 = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if ((valueType1 == JsonReaderExtension.CollectionType.SingleItem)) {
                List<string> innerValue1 = new List<string>();
                string arrayItem1 = null;
                arrayItem1 = reader.ReadString(overChar.Value, out overChar);
                innerValue1.Add(arrayItem1);
                entity.Children = innerValue1.ToArray();
                return;
            }
            if ((valueType1 == JsonReaderExtension.CollectionType.Collection)) {
                List<string> innerValue2 = new List<string>();
                string listItem1 = null;
                for (
                ; (reader.MoveToNextCollectionItem(ref overChar) != false); 
                ) {
                    listItem1 = reader.ReadString((overChar ?? reader.ReadNonWhiteSpaceChar()), out overChar);
                    innerValue2.Add(listItem1);
                }
                entity.Children = innerValue2.ToArray();
            }
        }
        
        private void ReadIsReadValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            entity.IsRead = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResponseMessageValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadCodeValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorTypeValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorCodeValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResultValue(Solridex.Business.Contracts.FeedData entity, JsonReader reader, out char? overChar) {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.FeedData entity) {
            if ((entity == null)) {
                writer.WriteNullValue();
                return;
            }
            using (JsonWriterExtensions.JsonObjectWriter objectWriter = writer.OpenObject()) {
                string id1 = entity.Id;
                if ((id1 != null)) {
                    objectWriter.WritePropertyName("id");
                    writer.WriteStringValue(id1);
                }
                string type1 = SolridexBusinessContracts_FeedDataType_StaticConverter.ToString(entity.Type);
                if ((type1 != null)) {
                    objectWriter.WritePropertyName("type");
                    writer.WriteStringValue(type1);
                }
                DateTimeOffset? createDate1 = entity.CreateDate;
                if (createDate1.HasValue) {
                    string createDateString1 = createDate1.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    if ((createDateString1 != null)) {
                        objectWriter.WritePropertyName("createDate");
                        writer.WriteStringValue(createDateString1);
                    }
                }
                Solridex.Business.Contracts.FeedContentData data1 = entity.Data;
                if ((data1 != null)) {
                    objectWriter.WritePropertyName("data");
                    SolridexBusinessContracts_FeedContentData_StaticJsonSerializer.Instance.Serialize(writer, data1);
                }
                string groupUrl1 = entity.GroupUrl;
                if ((groupUrl1 != null)) {
                    objectWriter.WritePropertyName("group_url");
                    writer.WriteStringValue(groupUrl1);
                }
                string[] children1 = entity.Children;
                if ((children1 != null)) {
                    objectWriter.WritePropertyName("children");
                    writer.Write('[');
                    if (children1.Any()) {
                        writer.WriteStringValue(children1[0]);
                        for (int forLoopCounter1 = 1; (forLoopCounter1 < children1.Length); forLoopCounter1 = (forLoopCounter1 + 1)) {
                            writer.Write(',');
                            writer.WriteStringValue(children1[forLoopCounter1]);
                        }
                    }
                    writer.Write(']');
                }
                objectWriter.WritePropertyName("isRead");
                writer.Write(entity.IsRead);
                Solridex.Business.Contracts.ResponseMessageBase responseMessage1 = entity.ResponseMessage;
                if ((responseMessage1 != null)) {
                    objectWriter.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessage1);
                }
                int? code1 = entity.Code;
                if (code1.HasValue) {
                    objectWriter.WritePropertyName("code");
                    writer.Write(((long)(code1.Value)));
                }
                string errorType1 = entity.ErrorType;
                if ((errorType1 != null)) {
                    objectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(errorType1);
                }
                int? errorCode1 = entity.ErrorCode;
                if (errorCode1.HasValue) {
                    objectWriter.WritePropertyName("error_code");
                    writer.Write(((long)(errorCode1.Value)));
                }
                Solridex.Business.Contracts.ResponseErrorData error1 = entity.Error;
                if ((error1 != null)) {
                    objectWriter.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, error1);
                }
                string result1 = entity.Result;
                if ((result1 != null)) {
                    objectWriter.WritePropertyName("result");
                    writer.WriteStringValue(result1);
                }
            }
        }
    }
}
