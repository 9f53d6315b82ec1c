namespace Solridex.Support.Serialization
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using velneNex.Umbrella.Extensions;
    using Umbrella.Web.Serialization.Json;
    
    /// <summary>
    /// Provides the functionality to serialize/deserialize a EditStoryOperationResultData instance.
    /// </summary>
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_EditStoryOperationResultData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.EditStoryOperationResultData>
    {
        /// <summary>Mapping between a property name and a read method.</summary>
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(21, StringComparer.OrdinalIgnoreCase)
        {
            { "STORY_URL", 0 },
            { "TEXT_URL", 1 },
            { "UPLOAD_MSG", 2 },
            { "ID", 3 },
            { "MODIFY_DATE", 4 },
            { "COVER_URL", 5 },
            { "COVER_TIMESTAMP", 6 },
            { "RATING", 7 },
            { "MATURE", 8 },
            { "PRIVATE", 9 },
            { "RATINGLOCKED", 10 },
            { "TEXT_HASH", 11 },
            { "ERRORS", 12 },
            { "SUCCESS", 13 },
            { "ERROR_COUNT", 14 },
            { "MESSAGE", 15 },
            { "CODE", 16 },
            { "ERROR_TYPE", 17 },
            { "ERROR_CODE", 18 },
            { "ERROR", 19 },
            { "RESULT", 20 },
        };
        
        /// <summary>
        /// Creates a new instance of <see cref="SolridexBusinessContracts_EditStoryOperationResultData_StaticJsonSerializer" />.
        /// </summary>
        public SolridexBusinessContracts_EditStoryOperationResultData_StaticJsonSerializer()
            : base(false)
        {
        }
        
        /// <summary>Gets singleton instance of SolridexBusinessContracts_EditStoryOperationResultData_StaticJsonSerializer.</summary>
        public static IStaticSerializer<Solridex.Business.Contracts.EditStoryOperationResultData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_EditStoryOperationResultData_StaticJsonSerializer()); }
        }

        private static IStaticSerializer<Solridex.Business.Contracts.EditStoryOperationResultData> _instance = null;
        
        /// <summary>Reads a property.</summary>
        /// <param name="entity">The entity being deserialized.</param>
        /// <param name="propertyName">The property name being deserialized.</param>
        /// <param name="reader">The JSON reader.</param>
        /// <param name="overChar">The overflow char.</param>
        protected override void ReadProperty(Solridex.Business.Contracts.EditStoryOperationResultData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    this.ReadStoryUrlValue(entity, reader, out overChar);
                    break;
                case 1:
                    this.ReadTextUrlValue(entity, reader, out overChar);
                    break;
                case 2:
                    this.ReadUploadMsgValue(entity, reader, out overChar);
                    break;
                case 3:
                    this.ReadIdValue(entity, reader, out overChar);
                    break;
                case 4:
                    this.ReadModifyDateValue(entity, reader, out overChar);
                    break;
                case 5:
                    this.ReadCoverUrlValue(entity, reader, out overChar);
                    break;
                case 6:
                    this.ReadCoverTimestampValue(entity, reader, out overChar);
                    break;
                case 7:
                    this.ReadRatingValue(entity, reader, out overChar);
                    break;
                case 8:
                    this.ReadIsMatureValue(entity, reader, out overChar);
                    break;
                case 9:
                    this.ReadIsPrivateValue(entity, reader, out overChar);
                    break;
                case 10:
                    this.ReadIsRatingLockedValue(entity, reader, out overChar);
                    break;
                case 11:
                    this.ReadTextHashValue(entity, reader, out overChar);
                    break;
                case 12:
                    this.ReadErrorsValue(entity, reader, out overChar);
                    break;
                case 13:
                    this.ReadIsOperationSuccessfulValue(entity, reader, out overChar);
                    break;
                case 14:
                    this.ReadErrorCountValue(entity, reader, out overChar);
                    break;
                case 15:
                    this.ReadResponseMessageValue(entity, reader, out overChar);
                    break;
                case 16:
                    this.ReadCodeValue(entity, reader, out overChar);
                    break;
                case 17:
                    this.ReadErrorTypeValue(entity, reader, out overChar);
                    break;
                case 18:
                    this.ReadErrorCodeValue(entity, reader, out overChar);
                    break;
                case 19:
                    this.ReadErrorValue(entity, reader, out overChar);
                    break;
                case 20:
                    this.ReadResultValue(entity, reader, out overChar);
                    break;
                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }
        
        private void ReadStoryUrlValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.StoryUrl = reader.ReadString(readChar, out overChar);
        }
        private void ReadTextUrlValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.TextUrl = SolridexBusinessContracts_EditStoryTextUrlData_StaticJsonSerializer.Instance.Deserialize(reader, readChar, out overChar);
        }
        private void ReadUploadMsgValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.UploadMsg = reader.ReadString(readChar, out overChar);
        }
        private void ReadIdValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.Id = reader.ReadString(readChar, out overChar);
        }
        private void ReadModifyDateValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            string value = reader.ReadString(readChar, out overChar);
            
            if (!string.IsNullOrWhiteSpace(value))
            {
                entity.ModifyDate = DateTimeOffset.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.None);
            }
        }
        private void ReadCoverUrlValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.CoverUrl = reader.ReadString(readChar, out overChar);
        }
        private void ReadCoverTimestampValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            string value = reader.ReadString(readChar, out overChar);
            
            if (!string.IsNullOrWhiteSpace(value))
            {
                entity.CoverTimestamp = DateTimeOffset.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.None);
            }
        }
        private void ReadRatingValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.Rating = reader.ReadInteger(readChar, out overChar);
        }
        private void ReadIsMatureValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.IsMature = reader.ReadBoolean(readChar, out overChar);
        }
        private void ReadIsPrivateValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.IsPrivate = reader.ReadBoolean(readChar, out overChar);
        }
        private void ReadIsRatingLockedValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.IsRatingLocked = reader.ReadBoolean(readChar, out overChar);
        }
        private void ReadTextHashValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.TextHash = reader.ReadString(readChar, out overChar);
        }
        private void ReadErrorsValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            JsonReaderExtension.CollectionType collectionType = reader.OpenCollection(readChar, out overChar);
            
            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var items = new List<Solridex.Business.Contracts.EditStoryErrorsData>();
                Solridex.Business.Contracts.EditStoryErrorsData value = null;
                
                {
                    value = SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                }
                items.Add(value);
                
                entity.Errors = items.ToArray();
            }
            else if (collectionType == JsonReaderExtension.CollectionType.Collection)
            {
                var items = new List<Solridex.Business.Contracts.EditStoryErrorsData>();
                Solridex.Business.Contracts.EditStoryErrorsData value = null;
                
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    value = SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    items.Add(value);
                }
                
                entity.Errors = items.ToArray();
            }
        }
        private void ReadIsOperationSuccessfulValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.IsOperationSuccessful = reader.ReadNullableBoolean(readChar, out overChar);
        }
        private void ReadErrorCountValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.ErrorCount = reader.ReadInteger(readChar, out overChar);
        }
        private void ReadResponseMessageValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, readChar, out overChar);
        }
        private void ReadCodeValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.Code = reader.ReadNullableInteger(readChar, out overChar);
        }
        private void ReadErrorTypeValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.ErrorType = reader.ReadString(readChar, out overChar);
        }
        private void ReadErrorCodeValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.ErrorCode = reader.ReadNullableInteger(readChar, out overChar);
        }
        private void ReadErrorValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, readChar, out overChar);
        }
        private void ReadResultValue(Solridex.Business.Contracts.EditStoryOperationResultData entity, JsonReader reader, out char? overChar)
        {
            char readChar = reader.ReadNonWhiteSpaceChar();
            entity.Result = reader.ReadString(readChar, out overChar);
        }

        /// <summary>Serializes the object implementation without the null check.</summary>
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.EditStoryOperationResultData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (JsonWriterExtensions.JsonObjectWriter objectWriter = writer.OpenObject())
            {
                string _storyUrlValue = entity.StoryUrl;
                if (_storyUrlValue != null)
                {
                    objectWriter.WritePropertyName("story_url");
                    writer.WriteStringValue(_storyUrlValue);
                }
                // ------------------------------
                
                Solridex.Business.Contracts.EditStoryTextUrlData _textUrlValue = entity.TextUrl;
                if (_textUrlValue != null)
                {
                    objectWriter.WritePropertyName("text_url");
                    SolridexBusinessContracts_EditStoryTextUrlData_StaticJsonSerializer.Instance.Serialize(writer, _textUrlValue);
                }
                // ------------------------------
                
                string _uploadMsgValue = entity.UploadMsg;
                if (_uploadMsgValue != null)
                {
                    objectWriter.WritePropertyName("upload_msg");
                    writer.WriteStringValue(_uploadMsgValue);
                }
                // ------------------------------
                
                string _idValue = entity.Id;
                if (_idValue != null)
                {
                    objectWriter.WritePropertyName("id");
                    writer.WriteStringValue(_idValue);
                }
                // ------------------------------
                
                DateTimeOffset? _modifyDateValue = entity.ModifyDate;
                if (_modifyDateValue != null)
                {
                    string _modifyDateValueStringValue = _modifyDateValue.Value.ToString(CultureInfo.InvariantCulture);
                    if (_modifyDateValueStringValue != null)
                    {
                        objectWriter.WritePropertyName("modify_date");
                        writer.WriteStringValue(_modifyDateValueStringValue);
                    }
                }
                
                string _coverUrlValue = entity.CoverUrl;
                if (_coverUrlValue != null)
                {
                    objectWriter.WritePropertyName("cover_url");
                    writer.WriteStringValue(_coverUrlValue);
                }
                // ------------------------------
                
                DateTimeOffset? _coverTimestampValue = entity.CoverTimestamp;
                if (_coverTimestampValue != null)
                {
                    string _coverTimestampValueStringValue = _coverTimestampValue.Value.ToString(CultureInfo.InvariantCulture);
                    if (_coverTimestampValueStringValue != null)
                    {
                        objectWriter.WritePropertyName("cover_timestamp");
                        writer.WriteStringValue(_coverTimestampValueStringValue);
                    }
                }
                
                int _ratingValue = entity.Rating;
                objectWriter.WritePropertyName("rating");
                writer.Write((long)_ratingValue);
                // ------------------------------
                
                bool _isMatureValue = entity.IsMature;
                objectWriter.WritePropertyName("mature");
                writer.Write(_isMatureValue);
                // ------------------------------
                
                bool _isPrivateValue = entity.IsPrivate;
                objectWriter.WritePropertyName("private");
                writer.Write(_isPrivateValue);
                // ------------------------------
                
                bool _isRatingLockedValue = entity.IsRatingLocked;
                objectWriter.WritePropertyName("ratingLocked");
                writer.Write(_isRatingLockedValue);
                // ------------------------------
                
                string _textHashValue = entity.TextHash;
                if (_textHashValue != null)
                {
                    objectWriter.WritePropertyName("text_hash");
                    writer.WriteStringValue(_textHashValue);
                }
                // ------------------------------
                
                Solridex.Business.Contracts.EditStoryErrorsData[] _errorsValue = entity.Errors;
                if (_errorsValue != null)
                {
                    objectWriter.WritePropertyName("errors");
                    writer.Write('[');

                    bool _isFirstErrorsValue = true;
                    foreach (Solridex.Business.Contracts.EditStoryErrorsData _errorsValueArrayValue in _errorsValue)
                    {
                        if (!_isFirstErrorsValue)
                        {
                            writer.Write(',');
                        }
                        _isFirstErrorsValue = false;

                        if (_errorsValueArrayValue == null)
                        {
                            writer.WriteNullValue();
                            continue;
                        }

                        SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Serialize(writer, _errorsValueArrayValue);
                    }

                    writer.Write(']');
                }
                
                bool? _isOperationSuccessfulValue = entity.IsOperationSuccessful;
                if (_isOperationSuccessfulValue != null)
                {
                    objectWriter.WritePropertyName("success");
                    writer.Write(_isOperationSuccessfulValue.Value);
                }
                
                int _errorCountValue = entity.ErrorCount;
                objectWriter.WritePropertyName("error_count");
                writer.Write((long)_errorCountValue);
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
