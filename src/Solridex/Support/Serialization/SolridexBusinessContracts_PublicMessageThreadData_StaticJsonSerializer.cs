/*
 * Reads and writes PublicMessageThreadData as a JSON object. ReadProperty matches each incoming
 * property name case-insensitively against _propertyMap and sends the value to one Read*Value
 * method, which sets one member. Unknown names are skipped. Replies are MessageData items. They
 * can arrive as an array or as a lone value, and both shapes become an array. SerializeCore writes
 * the members in a fixed order and leaves out null ones. Replies, the message and the error are
 * passed to their own serializers' Instance, so their nested layout is defined there.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_PublicMessageThreadData_StaticJsonSerializer : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.PublicMessageThreadData>
    {
        public SolridexBusinessContracts_PublicMessageThreadData_StaticJsonSerializer() : base(false)
        {
            return;
        }

        /// <summary>
        /// Creates the serializer once, on first access, and then returns the copy cached in
        /// _instance. The ?? assignment is not locked, so a race on first use can build more than
        /// one, and the last write is kept.
        /// </summary>
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.PublicMessageThreadData> Instance
        {
            get
            {
                return _instance = _instance ?? new SolridexBusinessContracts_PublicMessageThreadData_StaticJsonSerializer();
            }
        }

        protected override void ReadProperty(Solridex.Business.Contracts.PublicMessageThreadData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // GetValueOrDefault returns -1 for a name missing from the map, which leads to the
            // default branch. Matching ignores case, so "error_code" finds index 5. Each branch
            // assigns the out overChar.
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    {
                        this.ReadRepliesValue(entity, reader, out overChar);
                        return;
                    }
                case 1:
                    {
                        this.ReadNextUrlValue(entity, reader, out overChar);
                        return;
                    }
                case 2:
                    {
                        this.ReadResponseMessageValue(entity, reader, out overChar);
                        return;
                    }
                case 3:
                    {
                        this.ReadCodeValue(entity, reader, out overChar);
                        return;
                    }
                case 4:
                    {
                        this.ReadErrorTypeValue(entity, reader, out overChar);
                        return;
                    }
                case 5:
                    {
                        this.ReadErrorCodeValue(entity, reader, out overChar);
                        return;
                    }
                case 6:
                    {
                        this.ReadErrorValue(entity, reader, out overChar);
                        return;
                    }
                case 7:
                    {
                        this.ReadResultValue(entity, reader, out overChar);
                        return;
                    }
                default:
                    {
                        // The unknown value is consumed so the next property can be read, and the
                        // entity is left unchanged for it.
                        reader.SkipItem(out overChar);
                        return;
                    }
            }
        }

        /// <summary>
        /// Fills entity.Replies from "replies", whether the JSON holds an array of messages or a
        /// single message object.
        /// </summary>
        private void ReadRepliesValue(Solridex.Business.Contracts.PublicMessageThreadData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType v0 = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            // In the single-item case, the item's first character is taken from overChar.Value
            // rather than read anew. OpenCollection must leave a character there for this branch,
            // or .Value throws. For example, "replies": {...} gives Replies with one element.
            if (v0 == JsonReaderExtension.CollectionType.SingleItem)
            {
                List<Solridex.Business.Contracts.MessageData> v1 = new List<Solridex.Business.Contracts.MessageData>();
                Solridex.Business.Contracts.MessageData v2 = null;
                v2 = SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                v1.Add(v2);
                entity.Replies = v1.ToArray();
                return;
            }
            else
            {
                // Each pass deserializes one message, and items are added in order, null results
                // included. If no character is pending in overChar, the next non-whitespace
                // character is read to start the item.
                if (v0 == JsonReaderExtension.CollectionType.Collection)
                {
                    List<Solridex.Business.Contracts.MessageData> v3 = new List<Solridex.Business.Contracts.MessageData>();
                    Solridex.Business.Contracts.MessageData v4 = null;
                    while (reader.MoveToNextCollectionItem(ref overChar))
                    {
                        v4 = SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                        v3.Add(v4);
                    }

                    // When the loop body never runs, Replies is set to an empty array, not null.
                    entity.Replies = v3.ToArray();
                }

                // Any OpenCollection result that is neither a single item nor a collection arrives
                // here and leaves entity.Replies as it was.
                return;
            }
        }

        private void ReadNextUrlValue(Solridex.Business.Contracts.PublicMessageThreadData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadResponseMessageValue(Solridex.Business.Contracts.PublicMessageThreadData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // The "message" value, from its first non-whitespace character on, is read by the
            // ResponseMessageBase serializer.
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadCodeValue(Solridex.Business.Contracts.PublicMessageThreadData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // Code is nullable, so when it stays null, SerializeCore writes no "code" key.
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadErrorTypeValue(Solridex.Business.Contracts.PublicMessageThreadData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadErrorCodeValue(Solridex.Business.Contracts.PublicMessageThreadData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // ErrorCode is read the same way as Code, as a nullable integer.
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadErrorValue(Solridex.Business.Contracts.PublicMessageThreadData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // The "error" value is handed to the ResponseErrorData serializer, which reads the
            // whole nested value.
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadResultValue(Solridex.Business.Contracts.PublicMessageThreadData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        /// <summary>
        /// A null entity is written as JSON null. Otherwise the order is replies, nextUrl, message,
        /// code, error_type, error_code, error, result. Unlike ActivityData, there is no
        /// always-written integer, so an entity with every member null produces an object with no
        /// keys.
        /// </summary>
        protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.PublicMessageThreadData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (Umbrella.Web.Serialization.Json.JsonWriterExtensions.JsonObjectWriter ow = writer.OpenObject())
            {
                Solridex.Business.Contracts.MessageData[] v0 = entity.Replies;
                if (v0 != null)
                {
                    // The list is written by hand: '[', then the first element without a comma,
                    // then ',' before each later element, then ']'. For example, messages M1 and
                    // M2 give [M1,M2], and an empty array gives []. A null Replies omits the key.
                    ow.WritePropertyName("replies");
                    writer.Write('[');
                    using (IEnumerator<Solridex.Business.Contracts.MessageData> enumerator = ((IEnumerable<Solridex.Business.Contracts.MessageData>)v0).GetEnumerator())
                    {
                        if (enumerator.MoveNext())
                        {
                            Solridex.Business.Contracts.MessageData v1 = enumerator.Current;
                            // A null element is written as JSON null instead of going to the
                            // MessageData serializer.
                            if (v1 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Serialize(writer, v1);
                            }
                        }

                        while (enumerator.MoveNext())
                        {
                            writer.Write(',');
                            Solridex.Business.Contracts.MessageData v1 = enumerator.Current;
                            if (v1 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Serialize(writer, v1);
                            }
                        }
                    }

                    writer.Write(']');
                }

                string v2 = entity.NextUrl;
                if (v2 != null)
                {
                    ow.WritePropertyName("nextUrl");
                    writer.WriteStringValue(v2);
                }

                Solridex.Business.Contracts.ResponseMessageBase v3 = entity.ResponseMessage;
                if (v3 != null)
                {
                    ow.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, v3);
                }

                // Code is written only when it has a value, so a null Code produces no "code" key
                // rather than "code":null. ErrorCode below works the same way.
                int? v4 = entity.Code;
                if (v4.HasValue)
                {
                    ow.WritePropertyName("code");
                    writer.Write((long)v4.Value);
                }

                string v5 = entity.ErrorType;
                if (v5 != null)
                {
                    ow.WritePropertyName("error_type");
                    writer.WriteStringValue(v5);
                }

                int? v6 = entity.ErrorCode;
                if (v6.HasValue)
                {
                    ow.WritePropertyName("error_code");
                    writer.Write((long)v6.Value);
                }

                Solridex.Business.Contracts.ResponseErrorData v7 = entity.Error;
                if (v7 != null)
                {
                    ow.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, v7);
                }

                string v8 = entity.Result;
                if (v8 != null)
                {
                    ow.WritePropertyName("result");
                    writer.WriteStringValue(v8);
                }
            }

            return;
        }

        /// <summary>
        /// Backing store for Instance; it is null until the first access.
        /// </summary>
        static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.PublicMessageThreadData> _instance = null;

        /// <summary>
        /// Keys are upper-case, but lookups ignore case. Each index must match its case label in
        /// ReadProperty. "MESSAGE" fills ResponseMessage. The capacity 8 equals the entry count.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(8, StringComparer.OrdinalIgnoreCase)
{
    { "REPLIES", 0 },

    { "NEXTURL", 1 },

    { "MESSAGE", 2 },

    { "CODE", 3 },

    { "ERROR_TYPE", 4 },

    { "ERROR_CODE", 5 },

    { "ERROR", 6 },

    { "RESULT", 7 }
};
    }
}
