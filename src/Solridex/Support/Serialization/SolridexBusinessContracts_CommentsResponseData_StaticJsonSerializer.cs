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

    /// <summary>
    /// Defines JSON data serializer and deserializer for the <see cref="Solridex.Business.Contracts.CommentsResponseData" /> type.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_CommentsResponseData_StaticJsonSerializer
        : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.CommentsResponseData>
    {
        /// <summary>
        /// Initializes a new instance of <see cref="SolridexBusinessContracts_CommentsResponseData_StaticJsonSerializer" />.
        /// </summary>
        public SolridexBusinessContracts_CommentsResponseData_StaticJsonSerializer()
            : base(forMemberNames: false)
        {
        }

        /// <summary>
        /// Instance of the associated serializer.
        /// </summary>
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.CommentsResponseData> Instance
        {
            get { return _instance ?? (_instance = new Solridex.Support.Serialization.SolridexBusinessContracts_CommentsResponseData_StaticJsonSerializer()); }
        }

        static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.CommentsResponseData> _instance = null;

        static readonly System.Collections.Generic.Dictionary<System.String, System.Int32> _propertyMap =
            new System.Collections.Generic.Dictionary<System.String, System.Int32>(9, System.StringComparer.OrdinalIgnoreCase)
            {
                {"COMMENTS", 0},
                {"TOTAL", 1},
                {"NEXTURL", 2},
                {"MESSAGE", 3},
                {"CODE", 4},
                {"ERROR_TYPE", 5},
                {"ERROR_CODE", 6},
                {"ERROR", 7},
                {"RESULT", 8},
            };

        /// <summary>
        /// Reads a Json property value and assigns it to the corresponding
        /// <see cref="Solridex.Business.Contracts.CommentsResponseData" /> entity property.
        /// </summary>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CommentsResponseData" /> entity instance to receive the property value.</param>
        /// <param name="propertyName">The type's property name.</param>
        /// <param name="reader">The JSON reader.</param>
        /// <param name="overChar">The first non-whitespace character after the property value.</param>
        protected override void ReadProperty(Solridex.Business.Contracts.CommentsResponseData entity, System.String propertyName, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0: this.ReadCommentsValue(entity, reader, out overChar); break;
                case 1: this.ReadTotalCommentCountValue(entity, reader, out overChar); break;
                case 2: this.ReadNextUrlValue(entity, reader, out overChar); break;
                case 3: this.ReadResponseMessageValue(entity, reader, out overChar); break;
                case 4: this.ReadCodeValue(entity, reader, out overChar); break;
                case 5: this.ReadErrorTypeValue(entity, reader, out overChar); break;
                case 6: this.ReadErrorCodeValue(entity, reader, out overChar); break;
                case 7: this.ReadErrorValue(entity, reader, out overChar); break;
                case 8: this.ReadResultValue(entity, reader, out overChar); break;
                default: JsonReaderExtension.SkipItem(reader, out overChar); break;
            }
        }

        void ReadCommentsValue(Solridex.Business.Contracts.CommentsResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            var collectionType = JsonReaderExtension.OpenCollection(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);

            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var columnList = new global::System.Collections.Generic.List<Solridex.Business.Contracts.CommentData>();

                Solridex.Business.Contracts.CommentData columnItem = null;
                columnItem = SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                columnList.Add(columnItem);

                entity.Comments = columnList.ToArray();
            }
            else if (collectionType == JsonReaderExtension.CollectionType.Collection)
            {
                var columnList = new global::System.Collections.Generic.List<Solridex.Business.Contracts.CommentData>();

                Solridex.Business.Contracts.CommentData columnItem = null;
                while (JsonReaderExtension.MoveToNextCollectionItem(reader, ref overChar))
                {
                    columnItem = SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
                    columnList.Add(columnItem);
                }

                entity.Comments = columnList.ToArray();
            }
        }

        void ReadTotalCommentCountValue(Solridex.Business.Contracts.CommentsResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.TotalCommentCount = JsonReaderExtension.ReadInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadNextUrlValue(Solridex.Business.Contracts.CommentsResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.NextUrl = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadResponseMessageValue(Solridex.Business.Contracts.CommentsResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadCodeValue(Solridex.Business.Contracts.CommentsResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.Code = JsonReaderExtension.ReadNullableInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadErrorTypeValue(Solridex.Business.Contracts.CommentsResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.ErrorType = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadErrorCodeValue(Solridex.Business.Contracts.CommentsResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.ErrorCode = JsonReaderExtension.ReadNullableInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadErrorValue(Solridex.Business.Contracts.CommentsResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        void ReadResultValue(Solridex.Business.Contracts.CommentsResponseData entity, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            entity.Result = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        /// <summary>
        /// Writes a <see cref="Solridex.Business.Contracts.CommentsResponseData" /> entity to the JSON writer.
        /// </summary>
        /// <param name="writer">The JSON writer.</param>
        /// <param name="entity">The <see cref="Solridex.Business.Contracts.CommentsResponseData" /> entity instance to serialize.</param>
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.CommentsResponseData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (JsonWriterExtensions.JsonObjectWriter objectWriter = JsonWriterExtensions.OpenObject(writer))
            {
                var item = entity.Comments;
                if (item != null)
                {
                    objectWriter.WritePropertyName("comments");
                    writer.Write('[');
                    
                    var e = item.GetEnumerator();
                    if (e.MoveNext())
                    {
                        var serializeable = (Solridex.Business.Contracts.CommentData)e.Current;
                        if (serializeable == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Serialize(writer, serializeable);
                        }
                    
                        while (e.MoveNext())
                        {
                            writer.Write(',');
                            
                            var serializeable2 = (Solridex.Business.Contracts.CommentData)e.Current;
                            if (serializeable2 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Serialize(writer, serializeable2);
                            }
                        }
                    }

                    writer.Write(']');
                }
                objectWriter.WritePropertyName("total");
                writer.Write(entity.TotalCommentCount);

                var item2 = entity.NextUrl;
                if (item2 != null)
                {
                    objectWriter.WritePropertyName("nextUrl");
                    writer.WriteStringValue(item2);
                }

                var item3 = entity.ResponseMessage;
                if (item3 != null)
                {
                    objectWriter.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, item3);
                }

                var item4 = entity.Code;
                if (item4.HasValue)
                {
                    objectWriter.WritePropertyName("code");
                    writer.Write(item4.Value);
                }

                var item5 = entity.ErrorType;
                if (item5 != null)
                {
                    objectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(item5);
                }

                var item6 = entity.ErrorCode;
                if (item6.HasValue)
                {
                    objectWriter.WritePropertyName("error_code");
                    writer.Write(item6.Value);
                }

                var item7 = entity.Error;
                if (item7 != null)
                {
                    objectWriter.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, item7);
                }

                var item8 = entity.Result;
                if (item8 != null)
                {
                    objectWriter.WritePropertyName("result");
                    writer.WriteStringValue(item8);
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
