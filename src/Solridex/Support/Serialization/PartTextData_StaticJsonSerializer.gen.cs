namespace Solridex.Support.Serialization
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using velneNex.Umbrella.Extensions;
    using Umbrella.Web.Serialization.Json;
    
    /// <summary>
    /// Provides the functionality to serialize/deserialize an PartTextData instance.
    /// </summary>
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_PartTextData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.PartTextData>
    {
        /// <summary>Mapping between a property name and a read method.</summary>
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(8, StringComparer.OrdinalIgnoreCase)
        {
            { "TEXT", 0 },
            { "TEXT_HASH", 1 },
            { "MESSAGE", 2 },
            { "CODE", 3 },
            { "ERROR_TYPE", 4 },
            { "ERROR_CODE", 5 },
            { "ERROR", 6 },
            { "RESULT", 7 },
        };
        
        /// <summary>
        /// Creates a new instance of <see cref="SolridexBusinessContracts_PartTextData_StaticJsonSerializer" />.
        /// </summary>
        public SolridexBusinessContracts_PartTextData_StaticJsonSerializer()
            : base(false)
        {
        }
        
        /// <summary>Gets singleton instance of SolridexBusinessContracts_PartTextData_StaticJsonSerializer.</summary>
        public static IStaticSerializer<Solridex.Business.Contracts.PartTextData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_PartTextData_StaticJsonSerializer()); }
        }

        private static IStaticSerializer<Solridex.Business.Contracts.PartTextData> _instance = null;
        
        /// <summary>Reads a property.</summary>
        /// <param name="entity">The entity being deserialized.</param>
        /// <param name="propertyName">The property name being deserialized.</param>
        /// <param name="reader">The JSON reader.</param>
        /// <param name="overChar">The overflow char.</param>
        protected override void ReadProperty(Solridex.Business.Contracts.PartTextData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    this.ReadTextValue(entity, reader, out overChar);
                    break;
                case 1:
                    this.ReadTextHashValue(entity, reader, out overChar);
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
        
        private void ReadTextValue(Solridex.Business.Contracts.PartTextData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.Text = reader.ReadString(readChar, out overChar);
        }
        private void ReadTextHashValue(Solridex.Business.Contracts.PartTextData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.TextHash = reader.ReadString(readChar, out overChar);
        }
        private void ReadResponseMessageValue(Solridex.Business.Contracts.PartTextData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, readChar, out overChar);
        }
        private void ReadCodeValue(Solridex.Business.Contracts.PartTextData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.Code = reader.ReadNullableInteger(readChar, out overChar);
        }
        private void ReadErrorTypeValue(Solridex.Business.Contracts.PartTextData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.ErrorType = reader.ReadString(readChar, out overChar);
        }
        private void ReadErrorCodeValue(Solridex.Business.Contracts.PartTextData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.ErrorCode = reader.ReadNullableInteger(readChar, out overChar);
        }
        private void ReadErrorValue(Solridex.Business.Contracts.PartTextData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, readChar, out overChar);
        }
        private void ReadResultValue(Solridex.Business.Contracts.PartTextData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.Result = reader.ReadString(readChar, out overChar);
        }

        /// <summary>Serializes the object implementation without the null check.</summary>
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.PartTextData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (JsonWriterExtensions.JsonObjectWriter objectWriter = writer.OpenObject())
            {
                string _textValue = entity.Text;
                if (_textValue != null)
                {
                    objectWriter.WritePropertyName("text");
                    writer.WriteStringValue(_textValue);
                }
                // ------------------------------
                
                string _textHashValue = entity.TextHash;
                if (_textHashValue != null)
                {
                    objectWriter.WritePropertyName("text_hash");
                    writer.WriteStringValue(_textHashValue);
                }
                // ------------------------------
                
                Solridex.Business.Contracts.ResponseMessageBase _responseMessageValue = entity.ResponseMessage;
                if (_responseMessageValue != null)
                {
                    objectWriter.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, _responseMessageValue);
                }
                // ------------------------------
                
                int? _codeValue = entity.Code;
                if (_codeValue != null)
                {
                    objectWriter.WritePropertyName("code");
                    writer.Write((long)_codeValue.Value);
                }
                
                string _errorTypeValue = entity.ErrorType;
                if (_errorTypeValue != null)
                {
                    objectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(_errorTypeValue);
                }
                // ------------------------------
                
                int? _errorCodeValue = entity.ErrorCode;
                if (_errorCodeValue != null)
                {
                    objectWriter.WritePropertyName("error_code");
                    writer.Write((long)_errorCodeValue.Value);
                }
                
                Solridex.Business.Contracts.ResponseErrorData _errorValue = entity.Error;
                if (_errorValue != null)
                {
                    objectWriter.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, _errorValue);
                }
                // ------------------------------
                
                string _resultValue = entity.Result;
                if (_resultValue != null)
                {
                    objectWriter.WritePropertyName("result");
                    writer.WriteStringValue(_resultValue);
                }
                // ------------------------------
            }
        }
    }
}
