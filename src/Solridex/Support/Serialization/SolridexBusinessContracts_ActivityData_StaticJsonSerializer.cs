/*
 * Reads and writes ActivityData as a JSON object. For each incoming property name, ReadProperty
 * looks the name up case-insensitively in _propertyMap and passes the value to one Read*Value
 * method, which fills one member of the entity. Names not in the map are skipped. Every reader
 * threads the out parameter overChar back to its caller. SerializeCore writes the members in a
 * fixed order and leaves out null ones. Feed items, the message and the error are handed to their
 * own serializers' shared Instance in both directions, so those nested formats live in those
 * classes.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ActivityData_StaticJsonSerializer : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.ActivityData>
    {
        public SolridexBusinessContracts_ActivityData_StaticJsonSerializer() : base(false)
        {
            return;
        }

        /// <summary>
        /// Returns one cached serializer, built on first access and stored in the static _instance.
        /// The ?? assignment takes no lock, so concurrent first calls can each construct one, and
        /// the last write is the one kept.
        /// </summary>
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.ActivityData> Instance
        {
            get
            {
                return _instance = _instance ?? new SolridexBusinessContracts_ActivityData_StaticJsonSerializer();
            }
        }

        /// <summary>
        /// The map uses an OrdinalIgnoreCase comparer, so "nextUrl", "NEXTURL" and "NextUrl" all
        /// give index 2. A name not in the map gives -1 and goes to the default branch. Every
        /// branch must assign overChar before returning, because it is an out parameter.
        /// </summary>
        protected override void ReadProperty(Solridex.Business.Contracts.ActivityData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    {
                        this.ReadFeedsValue(entity, reader, out overChar);
                        return;
                    }
                case 1:
                    {
                        this.ReadTotalValue(entity, reader, out overChar);
                        return;
                    }
                case 2:
                    {
                        this.ReadNextUrlValue(entity, reader, out overChar);
                        return;
                    }
                case 3:
                    {
                        this.ReadResponseMessageValue(entity, reader, out overChar);
                        return;
                    }
                case 4:
                    {
                        this.ReadCodeValue(entity, reader, out overChar);
                        return;
                    }
                case 5:
                    {
                        this.ReadErrorTypeValue(entity, reader, out overChar);
                        return;
                    }
                case 6:
                    {
                        this.ReadErrorCodeValue(entity, reader, out overChar);
                        return;
                    }
                case 7:
                    {
                        this.ReadErrorValue(entity, reader, out overChar);
                        return;
                    }
                case 8:
                    {
                        this.ReadResultValue(entity, reader, out overChar);
                        return;
                    }
                // SkipItem consumes the unknown property's value so that reading can go on with
                // the next property. The entity keeps whatever it already held.
                default:
                    {
                        reader.SkipItem(out overChar);
                        return;
                    }
            }
        }

        /// <summary>
        /// Accepts "feed" either as a JSON array or as a lone value, and in both cases stores a
        /// FeedData array in entity.Feeds.
        /// </summary>
        private void ReadFeedsValue(Solridex.Business.Contracts.ActivityData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType v0 = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            // For a lone item, its first character is taken from overChar.Value instead of being
            // read again. OpenCollection must therefore leave a character there in this case, or
            // .Value throws. For example, "feed": {...} yields Feeds with length 1.
            if (v0 == JsonReaderExtension.CollectionType.SingleItem)
            {
                List<Solridex.Business.Contracts.FeedData> v1 = new List<Solridex.Business.Contracts.FeedData>();
                Solridex.Business.Contracts.FeedData v2 = null;
                v2 = SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                v1.Add(v2);
                entity.Feeds = v1.ToArray();
                return;
            }
            else
            {
                // Each pass of the loop deserializes one item. If the previous step left no
                // pending character in overChar, the next non-whitespace character is read to
                // start the item. Items keep their order, and whatever Deserialize returns is
                // added, null included.
                if (v0 == JsonReaderExtension.CollectionType.Collection)
                {
                    List<Solridex.Business.Contracts.FeedData> v3 = new List<Solridex.Business.Contracts.FeedData>();
                    Solridex.Business.Contracts.FeedData v4 = null;
                    while (reader.MoveToNextCollectionItem(ref overChar))
                    {
                        v4 = SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                        v3.Add(v4);
                    }

                    // If the loop body never runs, Feeds becomes an empty array, not null.
                    entity.Feeds = v3.ToArray();
                }

                // Any other OpenCollection result, neither a single item nor a collection, reaches
                // this point without touching entity.Feeds.
                return;
            }
        }

        private void ReadTotalValue(Solridex.Business.Contracts.ActivityData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // Total is a plain int read with ReadInteger, unlike Code and ErrorCode, which use
            // ReadNullableInteger.
            entity.Total = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadNextUrlValue(Solridex.Business.Contracts.ActivityData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadResponseMessageValue(Solridex.Business.Contracts.ActivityData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // The "message" value is passed, starting at its first non-whitespace character, to
            // the ResponseMessageBase serializer, which reads the whole nested value.
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadCodeValue(Solridex.Business.Contracts.ActivityData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // Code is nullable, so it can stay null, and SerializeCore then writes no "code" key.
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadErrorTypeValue(Solridex.Business.Contracts.ActivityData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadErrorCodeValue(Solridex.Business.Contracts.ActivityData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadErrorValue(Solridex.Business.Contracts.ActivityData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadResultValue(Solridex.Business.Contracts.ActivityData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        /// <summary>
        /// A null entity is written as JSON null. Otherwise the output order is feed, total,
        /// nextUrl, message, code, error_type, error_code, error, result. The written names match
        /// the map keys case-insensitively, so output read back by ReadProperty lands in the same
        /// members.
        /// </summary>
        protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.ActivityData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (Umbrella.Web.Serialization.Json.JsonWriterExtensions.JsonObjectWriter ow = writer.OpenObject())
            {
                Solridex.Business.Contracts.FeedData[] v0 = entity.Feeds;
                if (v0 != null)
                {
                    // The array is built by hand. After '[', the first element is written without
                    // a comma and each later one is preceded by ','. For example, elements A,
                    // null, B give [A,null,B], and an empty array gives []. A null Feeds omits the
                    // "feed" key entirely.
                    ow.WritePropertyName("feed");
                    writer.Write('[');
                    using (IEnumerator<Solridex.Business.Contracts.FeedData> enumerator = ((IEnumerable<Solridex.Business.Contracts.FeedData>)v0).GetEnumerator())
                    {
                        if (enumerator.MoveNext())
                        {
                            Solridex.Business.Contracts.FeedData v1 = enumerator.Current;
                            // A null element is written as JSON null instead of being passed to
                            // the FeedData serializer.
                            if (v1 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Serialize(writer, v1);
                            }
                        }

                        while (enumerator.MoveNext())
                        {
                            writer.Write(',');
                            Solridex.Business.Contracts.FeedData v1 = enumerator.Current;
                            if (v1 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Serialize(writer, v1);
                            }
                        }
                    }

                    writer.Write(']');
                }

                // "total" is always written, even when it is 0, and is widened to long for
                // writer.Write.
                ow.WritePropertyName("total");
                writer.Write((long)entity.Total);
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

                // Code is written only when it has a value. A null Code produces no "code" key
                // rather than "code":null, and the same holds for ErrorCode below.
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
        /// Backing field for Instance; it stays null until the first access.
        /// </summary>
        static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.ActivityData> _instance = null;

        /// <summary>
        /// Keys are upper-case, but the OrdinalIgnoreCase comparer makes the lookup
        /// case-insensitive. Each index must equal the matching case label in ReadProperty. "FEED"
        /// fills Feeds and "MESSAGE" fills ResponseMessage. The capacity 9 equals the number of
        /// entries.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(9, StringComparer.OrdinalIgnoreCase)
{
    { "FEED", 0 },

    { "TOTAL", 1 },

    { "NEXTURL", 2 },

    { "MESSAGE", 3 },

    { "CODE", 4 },

    { "ERROR_TYPE", 5 },

    { "ERROR_CODE", 6 },

    { "ERROR", 7 },

    { "RESULT", 8 }
};
    }
}
