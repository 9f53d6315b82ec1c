using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;
  
namespace Solridex.Support.Serialization
{
    /// <summary>
    /// JSON serializer for the <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> entity.
    /// </summary>
    [GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_CreateStoryOperationData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.CreateStoryOperationData>
    {
        #region Constructors
        /// <summary>
        /// Constructor for the <see cref="SolridexBusinessContracts_CreateStoryOperationData_StaticJsonSerializer" /> static serializer.
        /// </summary>
        public SolridexBusinessContracts_CreateStoryOperationData_StaticJsonSerializer()
            : base(false)
        {
        }
        #endregion Constructors

        #region Properties
        /// <summary>
        /// Gets the singleton instance of the <see cref="SolridexBusinessContracts_CreateStoryOperationData_StaticJsonSerializer" /> serializer.
        /// </summary>
        public static IStaticSerializer<Solridex.Business.Contracts.CreateStoryOperationData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_CreateStoryOperationData_StaticJsonSerializer()); }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Read a property from the JSON object and using the <paramref name="reader" />
        /// and apply it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="propertyName">The JSON property name.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        protected override void ReadProperty(Solridex.Business.Contracts.CreateStoryOperationData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadPartIdValue(entity, reader, out overChar);
                    break;
                case 1:
                    ReadCoverValue(entity, reader, out overChar);
                    break;
                case 2:
                    ReadStoryIdValue(entity, reader, out overChar);
                    break;
                case 3:
                    ReadIsMatureValue(entity, reader, out overChar);
                    break;
                case 4:
                    ReadModifyDateValue(entity, reader, out overChar);
                    break;
                case 5:
                    ReadIsPrivateValue(entity, reader, out overChar);
                    break;
                case 6:
                    ReadRatingValue(entity, reader, out overChar);
                    break;
                case 7:
                    ReadIsRatingLockedValue(entity, reader, out overChar);
                    break;
                case 8:
                    ReadStoryUrlValue(entity, reader, out overChar);
                    break;
                case 9:
                    ReadTextHashValue(entity, reader, out overChar);
                    break;
                case 10:
                    ReadUploadMessageValue(entity, reader, out overChar);
                    break;
                case 11:
                    ReadErrorsValue(entity, reader, out overChar);
                    break;
                case 12:
                    ReadIsOperationSuccessfulValue(entity, reader, out overChar);
                    break;
                case 13:
                    ReadErrorCountValue(entity, reader, out overChar);
                    break;
                case 14:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    break;
                case 15:
                    ReadCodeValue(entity, reader, out overChar);
                    break;
                case 16:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    break;
                case 17:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    break;
                case 18:
                    ReadErrorValue(entity, reader, out overChar);
                    break;
                case 19:
                    ReadResultValue(entity, reader, out overChar);
                    break;
                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.PartId" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadPartIdValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.PartId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.Cover" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadCoverValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.Cover = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.StoryId" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadStoryIdValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.StoryId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.IsMature" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadIsMatureValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.IsMature = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.ModifyDate" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadModifyDateValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            var s = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ModifyDate = DateTime.Parse(s, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.IsPrivate" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadIsPrivateValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.IsPrivate = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.Rating" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadRatingValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.Rating = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.IsRatingLocked" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadIsRatingLockedValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.IsRatingLocked = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.StoryUrl" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadStoryUrlValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.StoryUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.TextHash" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadTextHashValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.TextHash = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.UploadMessage" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadUploadMessageValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.UploadMessage = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.Errors" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadErrorsValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            var collType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            
            if (collType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var tmpList = new List<Solridex.Business.Contracts.EditStoryErrorsData>();
                Solridex.Business.Contracts.EditStoryErrorsData item = null;

                item = SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                tmpList.Add(item);

                entity.Errors = tmpList.ToArray();
            }
            else if (collType == JsonReaderExtension.CollectionType.Collection)
            {
                var tmpList = new List<Solridex.Business.Contracts.EditStoryErrorsData>();
                Solridex.Business.Contracts.EditStoryErrorsData item = null;
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    item = SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    tmpList.Add(item);
                }
                entity.Errors = tmpList.ToArray();
            }
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.IsOperationSuccessful" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadIsOperationSuccessfulValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.IsOperationSuccessful = reader.ReadNullableBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.ErrorCount" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadErrorCountValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCount = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.ResponseMessage" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadResponseMessageValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.Code" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadCodeValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.ErrorType" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadErrorTypeValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.ErrorCode" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadErrorCodeValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.Error" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadErrorValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Read the <see cref="Solridex.Business.Contracts.CreateStoryOperationData.Result" /> value from the stream and assign it to the specified <paramref name="entity" />.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CreateStoryOperationData" /> to which the parsed JSON data is to be applied.</param>
        /// <param name="reader">An instance of <see cref="JsonReader" />.</param>
        /// <param name="overChar">The value of the next character in the stream.  This should be the
        /// peeked at value of the character after the call that returns to get that character again.
        /// Use this cached value for the next read in order to improve performance.</param>
        private void ReadResultValue(Solridex.Business.Contracts.CreateStoryOperationData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Serialize the specified entity using the specified <paramref name="writer" />.
        /// </summary>
        /// <param name="writer">The <see cref="JsonWriter" /> to which the object is to be outputted.</param>
        /// <param name="entity">The entity to be serialized.</param>
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.CreateStoryOperationData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var json = writer.OpenObject())
            {
                if (entity.PartId != null)
                {
                    json.WritePropertyName("id");
                    writer.WriteStringValue(entity.PartId);
                }
                
                if (entity.Cover != null)
                {
                    json.WritePropertyName("cover_url");
                    writer.WriteStringValue(entity.Cover);
                }
                
                if (entity.StoryId != null)
                {
                    json.WritePropertyName("groupid");
                    writer.WriteStringValue(entity.StoryId);
                }
                
                json.WritePropertyName("mature");
                writer.Write(entity.IsMature);

                var modifyDateStr = entity.ModifyDate.ToString(System.Globalization.CultureInfo.InvariantCulture);
                if (modifyDateStr != null)
                {
                    json.WritePropertyName("modify_date");
                    writer.WriteStringValue(modifyDateStr);
                }
                
                json.WritePropertyName("private");
                writer.Write(entity.IsPrivate);

                json.WritePropertyName("rating");
                writer.Write(entity.Rating);

                json.WritePropertyName("ratingLocked");
                writer.Write(entity.IsRatingLocked);
                
                if (entity.StoryUrl != null)
                {
                    json.WritePropertyName("story_url");
                    writer.WriteStringValue(entity.StoryUrl);
                }
                
                if (entity.TextHash != null)
                {
                    json.WritePropertyName("text_hash");
                    writer.WriteStringValue(entity.TextHash);
                }
                
                if (entity.UploadMessage != null)
                {
                    json.WritePropertyName("upload_msg");
                    writer.WriteStringValue(entity.UploadMessage);
                }

                var propVal0 = entity.Errors;
                if (propVal0 != null)
                {
                    json.WritePropertyName("errors");
                    writer.Write('[');
                    using (var iter = ((IEnumerable<Solridex.Business.Contracts.EditStoryErrorsData>)propVal0).GetEnumerator())
                    {
                        if (iter.MoveNext())
                        {
                            var item = iter.Current;
                            if (item == null) { writer.WriteNullValue(); }
                            else { SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Serialize(writer, item); }

                            while (iter.MoveNext())
                            {
                                writer.Write(',');
                                item = iter.Current;
                                if (item == null) { writer.WriteNullValue(); }
                                else { SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer.Instance.Serialize(writer, item); }
                            }
                        }
                    }
                    writer.Write(']');
                }
                
                var propVal1 = entity.IsOperationSuccessful;
                if (propVal1.HasValue)
                {
                    json.WritePropertyName("success");
                    writer.Write(propVal1.Value);
                }
                
                json.WritePropertyName("error_count");
                writer.Write(entity.ErrorCount);
                
                var propVal2 = entity.ResponseMessage;
                if (propVal2 != null)
                {
                    json.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, propVal2);
                }

                var propVal3 = entity.Code;
                if (propVal3.HasValue)
                {
                    json.WritePropertyName("code");
                    writer.Write(propVal3.Value);
                }
                
                if (entity.ErrorType != null)
                {
                    json.WritePropertyName("error_type");
                    writer.WriteStringValue(entity.ErrorType);
                }
                
                var propVal4 = entity.ErrorCode;
                if (propVal4.HasValue)
                {
                    json.WritePropertyName("error_code");
                    writer.Write(propVal4.Value);
                }
                
                var propVal5 = entity.Error;
                if (propVal5 != null)
                {
                    json.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, propVal5);
                }
                
                if (entity.Result != null)
                {
                    json.WritePropertyName("result");
                    writer.WriteStringValue(entity.Result);
                }
            }
        }
        #endregion Methods

        #region Fields
        private static IStaticSerializer<Solridex.Business.Contracts.CreateStoryOperationData> _instance = null;
        private static readonly IDictionary<string, int> _propertyMap = new Dictionary<string, int>(20, StringComparer.OrdinalIgnoreCase) {{ "ID", 0 },{ "COVER_URL", 1 },{ "GROUPID", 2 },{ "MATURE", 3 },{ "MODIFY_DATE", 4 },{ "PRIVATE", 5 },{ "RATING", 6 },{ "RATINGLOCKED", 7 },{ "STORY_URL", 8 },{ "TEXT_HASH", 9 },{ "UPLOAD_MSG", 10 },{ "ERRORS", 11 },{ "SUCCESS", 12 },{ "ERROR_COUNT", 13 },{ "MESSAGE", 14 },{ "CODE", 15 },{ "ERROR_TYPE", 16 },{ "ERROR_CODE", 17 },{ "ERROR", 18 },{ "RESULT", 19 }};
        #endregion Fields
    }
}
