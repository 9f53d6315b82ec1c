#pragma warning disable 162
#pragma warning disable 219
#pragma warning disable 618
#pragma warning disable 1573
#pragma warning disable 1572

namespace Solridex.Support.Serialization
{
    using velneNex.Umbrella.Extensions;
    using Umbrella.Web.Serialization.Json;
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// Defines JSON data serializer and deserializer for the <see cref="Solridex.Business.Contracts.CommentWithParentResponseData" /> type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_CommentWithParentResponseData_StaticJsonSerializer
        : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.CommentWithParentResponseData>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SolridexBusinessContracts_CommentWithParentResponseData_StaticJsonSerializer" />.
        /// </summary>
        public SolridexBusinessContracts_CommentWithParentResponseData_StaticJsonSerializer()
            : base(forMemberNames: false)
        {
        }

        /// <summary>
        /// Instance of the associated serializer.
        /// </summary>
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.CommentWithParentResponseData> Instance
        {
            get { return _instance ?? (_instance = new Solridex.Support.Serialization.SolridexBusinessContracts_CommentWithParentResponseData_StaticJsonSerializer()); }
        }

        static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.CommentWithParentResponseData> _instance = null;

        static readonly System.Collections.Generic.Dictionary<System.String, System.Int32> _propertyMap =
            new System.Collections.Generic.Dictionary<System.String, System.Int32>(23, System.StringComparer.OrdinalIgnoreCase)
            {
                {"PARENT", 0},
                {"ID", 1},
                {"PARENTID", 2},
                {"BODY", 3},
                {"USER", 4},
                {"CREATEDATE", 5},
                {"PARAGRAPHID", 6},
                {"PARAGRAPH_ID", 7},
                {"HIGHLIGHTED_TEXT", 8},
                {"STARTPOSITION", 9},
                {"ENDPOSITION", 10},
                {"ISOFFENSIVE", 11},
                {"PARTID", 12},
                {"NUMREPLIES", 13},
                {"ISREPLY", 14},
                {"AUTHOR", 15},
                {"DEEPLINK", 16},
                {"MESSAGE", 17},
                {"CODE", 18},
                {"ERROR_TYPE", 19},
                {"ERROR_CODE", 20},
                {"ERROR", 21},
                {"RESULT", 22},
            };

        /// <summary>
        /// Reads a Json property value and assigns it to the corresponding
        /// <see cref="Solridex.Business.Contracts.CommentWithParentResponseData" /> entity property.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CommentWithParentResponseData" /> entity instance to receive the property value.</param>
        /// <param name="propertyName">The type's property name.</param>
        /// <param name="reader">The JSON reader.</param>
        /// <param name="overChar">The first non-whitespace character after the property value.</param>
        protected override void ReadProperty(Solridex.Business.Contracts.CommentWithParentResponseData entity, System.String propertyName, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0: this.ReadParentCommentValue(entity, reader, out overChar); break;
                case 1: this.ReadCommentIdValue(entity, reader, out overChar); break;
                case 2: this.ReadParentIdValue(entity, reader, out overChar); break;
                case 3: this.ReadBodyValue(entity, reader, out overChar); break;
                case 4: this.ReadUserValue(entity, reader, out overChar); break;
                case 5: this.ReadCreationDateValue(entity, reader, out overChar); break;
                case 6: this.ReadParagraphIdValue(entity, reader, out overChar); break;
                case 7: this.ReadLegacyParagraphIdValue(entity, reader, out overChar); break;
                case 8: this.ReadHighlightedTextValue(entity, reader, out overChar); break;
                case 9: this.ReadStartPositionValue(entity, reader, out overChar); break;
                case 10: this.ReadEndPositionValue(entity, reader, out overChar); break;
                case 11: this.ReadIsOffensiveValue(entity, reader, out overChar); break;
                case 12: this.ReadPartIdValue(entity, reader, out overChar); break;
                case 13: this.ReadNumRepliesValue(entity, reader, out overChar); break;
                case 14: this.ReadIsReplyValue(entity, reader, out overChar); break;
                case 15: this.ReadAuthorValue(entity, reader, out overChar); break;
                case 16: this.ReadDeeplinkValue(entity, reader, out overChar); break;
                case 17: this.ReadResponseMessageValue(entity, reader, out overChar); break;
                case 18: this.ReadCodeValue(entity, reader, out overChar); break;
                case 19: this.ReadErrorTypeValue(entity, reader, out overChar); break;
                case 20: this.ReadErrorCodeValue(entity, reader, out overChar); break;
                case 21: this.ReadErrorValue(entity, reader, out overChar); break;
                case 22: this.ReadResultValue(entity, reader, out overChar); break;
                default: JsonReaderExtension.SkipItem(reader, out overChar); break;
            }
        }

        void ReadParentCommentValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.ParentComment = SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadCommentIdValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.CommentId = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadParentIdValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.ParentId = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadBodyValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.Body = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadUserValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.User = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadCreationDateValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            var value = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);

            if (!string.IsNullOrWhiteSpace(value))
            {
                entity.CreationDate = System.DateTimeOffset.Parse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
            }
        }

        void ReadParagraphIdValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.ParagraphId = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadLegacyParagraphIdValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.LegacyParagraphId = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadHighlightedTextValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.HighlightedText = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadStartPositionValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.StartPosition = JsonReaderExtension.ReadInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadEndPositionValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.EndPosition = JsonReaderExtension.ReadInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadIsOffensiveValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.IsOffensive = JsonReaderExtension.ReadBoolean(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadPartIdValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.PartId = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadNumRepliesValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.NumReplies = JsonReaderExtension.ReadInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadIsReplyValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.IsReply = JsonReaderExtension.ReadBoolean(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadAuthorValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.Author = SolridexBusinessContracts_AuthorData_StaticJsonSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadDeeplinkValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.Deeplink = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadResponseMessageValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadCodeValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.Code = JsonReaderExtension.ReadNullableInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadErrorTypeValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.ErrorType = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadErrorCodeValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.ErrorCode = JsonReaderExtension.ReadNullableInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadErrorValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadResultValue(Solridex.Business.Contracts.CommentWithParentResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.Result = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        /// <summary>
        /// Writes a <see cref="Solridex.Business.Contracts.CommentWithParentResponseData" /> entity to the JSON writer.
        /// </summary>
        /// <param name="writer">The JSON writer.</param>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CommentWithParentResponseData" /> entity instance to serialize.</param>
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.CommentWithParentResponseData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (JsonWriterExtensions.JsonObjectWriter objectWriter = JsonWriterExtensions.OpenObject(writer))
            {
                var item = entity.ParentComment;
                if (item != null)
                {
                    objectWriter.WritePropertyName("parent");
                    SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Serialize(writer, item);
                }

                var item2 = entity.CommentId;
                if (item2 != null)
                {
                    objectWriter.WritePropertyName("id");
                    writer.WriteStringValue(item2);
                }

                var item3 = entity.ParentId;
                if (item3 != null)
                {
                    objectWriter.WritePropertyName("parentId");
                    writer.WriteStringValue(item3);
                }

                var item4 = entity.Body;
                if (item4 != null)
                {
                    objectWriter.WritePropertyName("body");
                    writer.WriteStringValue(item4);
                }

                var item5 = entity.User;
                if (item5 != null)
                {
                    objectWriter.WritePropertyName("user");
                    SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, item5);
                }
                var item6 = entity.CreationDate;
                if (item6.HasValue)
                {
                    var date = item6.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
                    if (date != null)
                    {
                        objectWriter.WritePropertyName("createDate");
                        writer.WriteStringValue(date);
                    }
                }

                var item7 = entity.ParagraphId;
                if (item7 != null)
                {
                    objectWriter.WritePropertyName("paragraphId");
                    writer.WriteStringValue(item7);
                }

                var item8 = entity.LegacyParagraphId;
                if (item8 != null)
                {
                    objectWriter.WritePropertyName("paragraph_id");
                    writer.WriteStringValue(item8);
                }

                var item9 = entity.HighlightedText;
                if (item9 != null)
                {
                    objectWriter.WritePropertyName("highlighted_text");
                    writer.WriteStringValue(item9);
                }
                objectWriter.WritePropertyName("startPosition");
                writer.Write(entity.StartPosition);
                objectWriter.WritePropertyName("endPosition");
                writer.Write(entity.EndPosition);
                objectWriter.WritePropertyName("isOffensive");
                writer.Write(entity.IsOffensive);

                var item10 = entity.PartId;
                if (item10 != null)
                {
                    objectWriter.WritePropertyName("partId");
                    writer.WriteStringValue(item10);
                }
                objectWriter.WritePropertyName("numReplies");
                writer.Write(entity.NumReplies);
                objectWriter.WritePropertyName("isReply");
                writer.Write(entity.IsReply);

                var item11 = entity.Author;
                if (item11 != null)
                {
                    objectWriter.WritePropertyName("author");
                    SolridexBusinessContracts_AuthorData_StaticJsonSerializer.Instance.Serialize(writer, item11);
                }

                var item12 = entity.Deeplink;
                if (item12 != null)
                {
                    objectWriter.WritePropertyName("deeplink");
                    writer.WriteStringValue(item12);
                }

                var item13 = entity.ResponseMessage;
                if (item13 != null)
                {
                    objectWriter.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, item13);
                }

                var item14 = entity.Code;
                if (item14.HasValue)
                {
                    objectWriter.WritePropertyName("code");
                    writer.Write(item14.Value);
                }

                var item15 = entity.ErrorType;
                if (item15 != null)
                {
                    objectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(item15);
                }

                var item16 = entity.ErrorCode;
                if (item16.HasValue)
                {
                    objectWriter.WritePropertyName("error_code");
                    writer.Write(item16.Value);
                }

                var item17 = entity.Error;
                if (item17 != null)
                {
                    objectWriter.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, item17);
                }

                var item18 = entity.Result;
                if (item18 != null)
                {
                    objectWriter.WritePropertyName("result");
                    writer.WriteStringValue(item18);
                }
            }
        }
    }
}

#pragma warning restore 1572
#pragma warning restore 1573
#pragma warning restore 162
#pragma warning restore 219
#pragma warning restore 618
