namespace Solridex.Support.Serialization {
    using velneNex.Umbrella.Extensions;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using Umbrella.Web.Serialization.Json;
    
    
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_IgnoreResultData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.IgnoreResultData> {
        
        private static IStaticSerializer<Solridex.Business.Contracts.IgnoreResultData> _instance = null;
        
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(8, StringComparer.OrdinalIgnoreCase) {
                {"LIST", 0},
                {"CAN_INTERACT", 1},
                {"MESSAGE", 2},
                {"CODE", 3},
                {"ERROR_TYPE", 4},
                {"ERROR_CODE", 5},
                {"ERROR", 6},
                {"RESULT", 7}};
        
        public SolridexBusinessContracts_IgnoreResultData_StaticJsonSerializer() : 
                base(false) {
        }
        
        public static IStaticSerializer<Solridex.Business.Contracts.IgnoreResultData> Instance {
            get {
                return _instance ?? (_instance = new SolridexBusinessContracts_IgnoreResultData_StaticJsonSerializer());
            }
        }
        
        protected override void ReadProperty(Solridex.Business.Contracts.IgnoreResultData entity, string propertyName, JsonReader reader, out char? overChar) {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
                case 0:
                    this.ReadUserIdsValue(entity, reader, out overChar);
                    return;
                case 1:
                    this.ReadCanInteractValue(entity, reader, out overChar);
                    return;
                case 2:
                    this.ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                case 3:
                    this.ReadCodeValue(entity, reader, out overChar);
                    return;
                case 4:
                    this.ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                case 5:
                    this.ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                case 6:
                    this.ReadErrorValue(entity, reader, out overChar);
                    return;
                case 7:
                    this.ReadResultValue(entity, reader, out overChar);
                    return;
            }
            reader.SkipItem(out overChar);
        }
        
        private void ReadUserIdsValue(Solridex.Business.Contracts.IgnoreResultData entity, JsonReader reader, out char? overChar) {
            JsonReaderExtension.CollectionType valueType1 = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if ((valueType1 == JsonReaderExtension.CollectionType.SingleItem)) {
                List<string> innerValue1 = new List<string>();
                string arrayItem1 = null;
                arrayItem1 = reader.ReadString(overChar.Value, out overChar);
                innerValue1.Add(arrayItem1);
                entity.UserIds = innerValue1.ToArray();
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
                entity.UserIds = innerValue2.ToArray();
            }
        }
        
        private void ReadCanInteractValue(Solridex.Business.Contracts.IgnoreResultData entity, JsonReader reader, out char? overChar) {
            entity.CanInteract = reader.ReadNullableBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResponseMessageValue(Solridex.Business.Contracts.IgnoreResultData entity, JsonReader reader, out char? overChar) {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadCodeValue(Solridex.Business.Contracts.IgnoreResultData entity, JsonReader reader, out char? overChar) {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorTypeValue(Solridex.Business.Contracts.IgnoreResultData entity, JsonReader reader, out char? overChar) {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorCodeValue(Solridex.Business.Contracts.IgnoreResultData entity, JsonReader reader, out char? overChar) {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorValue(Solridex.Business.Contracts.IgnoreResultData entity, JsonReader reader, out char? overChar) {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResultValue(Solridex.Business.Contracts.IgnoreResultData entity, JsonReader reader, out char? overChar) {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.IgnoreResultData entity) {
            if ((entity == null)) {
                writer.WriteNullValue();
                return;
            }
            using (JsonWriterExtensions.JsonObjectWriter objectWriter = writer.OpenObject()) {
                string[] userIds1 = entity.UserIds;
                if ((userIds1 != null)) {
                    objectWriter.WritePropertyName("list");
                    writer.Write('[');
                    if (userIds1.Any()) {
                        writer.WriteStringValue(userIds1[0]);
                        for (int forLoopCounter1 = 1; (forLoopCounter1 < userIds1.Length); forLoopCounter1 = (forLoopCounter1 + 1)) {
                            writer.Write(',');
                            writer.WriteStringValue(userIds1[forLoopCounter1]);
                        }
                    }
                    writer.Write(']');
                }
                bool? canInteract1 = entity.CanInteract;
                if (canInteract1.HasValue) {
                    objectWriter.WritePropertyName("can_interact");
                    writer.Write(canInteract1.Value);
                }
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
