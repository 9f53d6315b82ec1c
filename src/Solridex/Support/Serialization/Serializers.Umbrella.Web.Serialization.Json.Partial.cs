namespace Solridex.Support.Serialization
{
    using Umbrella.Web.Serialization.Json;
    using velneNex.Umbrella.Extensions;
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using Solridex;
    
    #region Serializers

    [GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_StoriesOperationResultData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.StoriesOperationResultData>
    {
        static IStaticSerializer<Solridex.Business.Contracts.StoriesOperationResultData> _instance = null;
        static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(6, StringComparer.OrdinalIgnoreCase){{ "MESSAGE", 0 }, { "CODE", 1 }, { "ERROR_TYPE", 2 }, { "ERROR_CODE", 3 }, { "ERROR", 4 }, { "RESULT", 5 }};
        
        public SolridexBusinessContracts_StoriesOperationResultData_StaticJsonSerializer()
            : base(false)
        { }
        
        public static IStaticSerializer<Solridex.Business.Contracts.StoriesOperationResultData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_StoriesOperationResultData_StaticJsonSerializer()); }
        }
        
        protected override void ReadProperty(Solridex.Business.Contracts.StoriesOperationResultData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    break;

                case 1:
                    ReadCodeValue(entity, reader, out overChar);
                    break;

                case 2:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    break;

                case 3:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    break;

                case 4:
                    ReadErrorValue(entity, reader, out overChar);
                    break;

                case 5:
                    ReadResultValue(entity, reader, out overChar);
                    break;

                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }
        
        private void ReadResponseMessageValue(Solridex.Business.Contracts.StoriesOperationResultData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadCodeValue(Solridex.Business.Contracts.StoriesOperationResultData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorTypeValue(Solridex.Business.Contracts.StoriesOperationResultData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorCodeValue(Solridex.Business.Contracts.StoriesOperationResultData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorValue(Solridex.Business.Contracts.StoriesOperationResultData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResultValue(Solridex.Business.Contracts.StoriesOperationResultData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.StoriesOperationResultData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            
            using (var jsonObjectWriter = writer.OpenObject())
            {
                var responseMessage = entity.ResponseMessage;
                
                if (responseMessage != null)
                {
                    jsonObjectWriter.WritePropertyName("message");
                    
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessage);
                }
                
                var code = entity.Code;
                
                if (code.HasValue)
                {
                    jsonObjectWriter.WritePropertyName("code");
                    writer.Write((long)code.Value);
                }
                
                var errorType = entity.ErrorType;
                
                if (errorType != null)
                {
                    jsonObjectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(errorType);
                }
                
                var errorCode = entity.ErrorCode;
                
                if (errorCode.HasValue)
                {
                    jsonObjectWriter.WritePropertyName("error_code");
                    writer.Write((long)errorCode.Value);
                }
                
                var error = entity.Error;
                
                if (error != null)
                {
                    jsonObjectWriter.WritePropertyName("error");
                    
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, error);
                }
                
                var result = entity.Result;
                
                if (result != null)
                {
                    jsonObjectWriter.WritePropertyName("result");
                    writer.WriteStringValue(result);
                }
            }
        }
    }

    [GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_AddToLibraryResponseData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.AddToLibraryResponseData>
    {
        static IStaticSerializer<Solridex.Business.Contracts.AddToLibraryResponseData> _instance = null;
        static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(7, StringComparer.OrdinalIgnoreCase){{ "RESULTS", 0 }, { "MESSAGE", 1 }, { "CODE", 2 }, { "ERROR_TYPE", 3 }, { "ERROR_CODE", 4 }, { "ERROR", 5 }, { "RESULT", 6 }};
        
        public SolridexBusinessContracts_AddToLibraryResponseData_StaticJsonSerializer()
            : base(false)
        { }
        
        public static IStaticSerializer<Solridex.Business.Contracts.AddToLibraryResponseData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_AddToLibraryResponseData_StaticJsonSerializer()); }
        }
        
        protected override void ReadProperty(Solridex.Business.Contracts.AddToLibraryResponseData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadResultsValue(entity, reader, out overChar);
                    break;

                case 1:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    break;

                case 2:
                    ReadCodeValue(entity, reader, out overChar);
                    break;

                case 3:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    break;

                case 4:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    break;

                case 5:
                    ReadErrorValue(entity, reader, out overChar);
                    break;

                case 6:
                    ReadResultValue(entity, reader, out overChar);
                    break;

                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }
        
        private void ReadResultsValue(Solridex.Business.Contracts.AddToLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Results = SolridexBusinessContracts_AddToLibraryResultsData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResponseMessageValue(Solridex.Business.Contracts.AddToLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadCodeValue(Solridex.Business.Contracts.AddToLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorTypeValue(Solridex.Business.Contracts.AddToLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorCodeValue(Solridex.Business.Contracts.AddToLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorValue(Solridex.Business.Contracts.AddToLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResultValue(Solridex.Business.Contracts.AddToLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.AddToLibraryResponseData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            
            using (var jsonObjectWriter = writer.OpenObject())
            {
                var results = entity.Results;
                
                if (results != null)
                {
                    jsonObjectWriter.WritePropertyName("results");
                    
                    SolridexBusinessContracts_AddToLibraryResultsData_StaticJsonSerializer.Instance.Serialize(writer, results);
                }
                
                var responseMessage = entity.ResponseMessage;
                
                if (responseMessage != null)
                {
                    jsonObjectWriter.WritePropertyName("message");
                    
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessage);
                }
                
                var code = entity.Code;
                
                if (code.HasValue)
                {
                    jsonObjectWriter.WritePropertyName("code");
                    writer.Write((long)code.Value);
                }
                
                var errorType = entity.ErrorType;
                
                if (errorType != null)
                {
                    jsonObjectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(errorType);
                }
                
                var errorCode = entity.ErrorCode;
                
                if (errorCode.HasValue)
                {
                    jsonObjectWriter.WritePropertyName("error_code");
                    writer.Write((long)errorCode.Value);
                }
                
                var error = entity.Error;
                
                if (error != null)
                {
                    jsonObjectWriter.WritePropertyName("error");
                    
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, error);
                }
                
                var result = entity.Result;
                
                if (result != null)
                {
                    jsonObjectWriter.WritePropertyName("result");
                    writer.WriteStringValue(result);
                }
            }
        }
    }

    [GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_RemoveFromLibraryResponseData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.RemoveFromLibraryResponseData>
    {
        static IStaticSerializer<Solridex.Business.Contracts.RemoveFromLibraryResponseData> _instance = null;
        static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(6, StringComparer.OrdinalIgnoreCase){{ "MESSAGE", 0 }, { "CODE", 1 }, { "ERROR_TYPE", 2 }, { "ERROR_CODE", 3 }, { "ERROR", 4 }, { "RESULT", 5 }};
        
        public SolridexBusinessContracts_RemoveFromLibraryResponseData_StaticJsonSerializer()
            : base(false)
        { }
        
        public static IStaticSerializer<Solridex.Business.Contracts.RemoveFromLibraryResponseData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_RemoveFromLibraryResponseData_StaticJsonSerializer()); }
        }
        
        protected override void ReadProperty(Solridex.Business.Contracts.RemoveFromLibraryResponseData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    break;

                case 1:
                    ReadCodeValue(entity, reader, out overChar);
                    break;

                case 2:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    break;

                case 3:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    break;

                case 4:
                    ReadErrorValue(entity, reader, out overChar);
                    break;

                case 5:
                    ReadResultValue(entity, reader, out overChar);
                    break;

                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }
        
        private void ReadResponseMessageValue(Solridex.Business.Contracts.RemoveFromLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadCodeValue(Solridex.Business.Contracts.RemoveFromLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorTypeValue(Solridex.Business.Contracts.RemoveFromLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorCodeValue(Solridex.Business.Contracts.RemoveFromLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorValue(Solridex.Business.Contracts.RemoveFromLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResultValue(Solridex.Business.Contracts.RemoveFromLibraryResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.RemoveFromLibraryResponseData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            
            using (var jsonObjectWriter = writer.OpenObject())
            {
                var responseMessage = entity.ResponseMessage;
                
                if (responseMessage != null)
                {
                    jsonObjectWriter.WritePropertyName("message");
                    
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessage);
                }
                
                var code = entity.Code;
                
                if (code.HasValue)
                {
                    jsonObjectWriter.WritePropertyName("code");
                    writer.Write((long)code.Value);
                }
                
                var errorType = entity.ErrorType;
                
                if (errorType != null)
                {
                    jsonObjectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(errorType);
                }
                
                var errorCode = entity.ErrorCode;
                
                if (errorCode.HasValue)
                {
                    jsonObjectWriter.WritePropertyName("error_code");
                    writer.Write((long)errorCode.Value);
                }
                
                var error = entity.Error;
                
                if (error != null)
                {
                    jsonObjectWriter.WritePropertyName("error");
                    
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, error);
                }
                
                var result = entity.Result;
                
                if (result != null)
                {
                    jsonObjectWriter.WritePropertyName("result");
                    writer.WriteStringValue(result);
                }
            }
        }
    }

    [GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_PasswordResetEmailResponseData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.PasswordResetEmailResponseData>
    {
        static IStaticSerializer<Solridex.Business.Contracts.PasswordResetEmailResponseData> _instance = null;
        static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(6, StringComparer.OrdinalIgnoreCase){{ "MESSAGE", 0 }, { "CODE", 1 }, { "ERROR_TYPE", 2 }, { "ERROR_CODE", 3 }, { "ERROR", 4 }, { "RESULT", 5 }};
        
        public SolridexBusinessContracts_PasswordResetEmailResponseData_StaticJsonSerializer()
            : base(false)
        { }
        
        public static IStaticSerializer<Solridex.Business.Contracts.PasswordResetEmailResponseData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_PasswordResetEmailResponseData_StaticJsonSerializer()); }
        }
        
        protected override void ReadProperty(Solridex.Business.Contracts.PasswordResetEmailResponseData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    break;

                case 1:
                    ReadCodeValue(entity, reader, out overChar);
                    break;

                case 2:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    break;

                case 3:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    break;

                case 4:
                    ReadErrorValue(entity, reader, out overChar);
                    break;

                case 5:
                    ReadResultValue(entity, reader, out overChar);
                    break;

                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }
        
        private void ReadResponseMessageValue(Solridex.Business.Contracts.PasswordResetEmailResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadCodeValue(Solridex.Business.Contracts.PasswordResetEmailResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorTypeValue(Solridex.Business.Contracts.PasswordResetEmailResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorCodeValue(Solridex.Business.Contracts.PasswordResetEmailResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorValue(Solridex.Business.Contracts.PasswordResetEmailResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResultValue(Solridex.Business.Contracts.PasswordResetEmailResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.PasswordResetEmailResponseData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            
            using (var jsonObjectWriter = writer.OpenObject())
            {
                var responseMessage = entity.ResponseMessage;
                
                if (responseMessage != null)
                {
                    jsonObjectWriter.WritePropertyName("message");
                    
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessage);
                }
                
                var code = entity.Code;
                
                if (code.HasValue)
                {
                    jsonObjectWriter.WritePropertyName("code");
                    writer.Write((long)code.Value);
                }
                
                var errorType = entity.ErrorType;
                
                if (errorType != null)
                {
                    jsonObjectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(errorType);
                }
                
                var errorCode = entity.ErrorCode;
                
                if (errorCode.HasValue)
                {
                    jsonObjectWriter.WritePropertyName("error_code");
                    writer.Write((long)errorCode.Value);
                }
                
                var error = entity.Error;
                
                if (error != null)
                {
                    jsonObjectWriter.WritePropertyName("error");
                    
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, error);
                }
                
                var result = entity.Result;
                
                if (result != null)
                {
                    jsonObjectWriter.WritePropertyName("result");
                    writer.WriteStringValue(result);
                }
            }
        }
    }

    #endregion
}
