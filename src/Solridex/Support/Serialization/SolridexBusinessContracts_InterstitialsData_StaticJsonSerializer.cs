/*
 * Reads and writes InterstitialsData as JSON in the same way as the other static serializers.
 * ReadProperty maps each incoming name to an index without regard to case and sends it to a
 * per-field reader. Story and user lists go to the StoryData and UserData serializers. The message
 * and error objects go to the ResponseMessageBase and ResponseErrorData custom serializers. The
 * two integer fields are nullable: they are read with ReadNullableInteger and written only when
 * they hold a value. Every field is optional on output, so an entity with nothing set is written
 * as an object with no properties.
 */
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;
using System.Collections.Generic;
using System;
namespace Solridex.Support.Serialization
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_InterstitialsData_StaticJsonSerializer : global::Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<global::Solridex.Business.Contracts.InterstitialsData>
    {
        /// <summary>
        /// Each call builds a separate serializer object. Code in this class uses the shared one
        /// from Instance.
        /// </summary>
        public SolridexBusinessContracts_InterstitialsData_StaticJsonSerializer()
            : base(false)
        {
        }
        
        /// <summary>
        /// Creates the serializer the first time it is asked for and hands back the same object on
        /// every later call.
        /// </summary>
        public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.InterstitialsData> Instance
        {
            get
            {
                return _instance ?? (_instance = new SolridexBusinessContracts_InterstitialsData_StaticJsonSerializer());
            }
        }
        
        private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.InterstitialsData> _instance = null;
        
        /// <summary>
        /// Matching ignores case only. "error_type" finds 6, but "errorType" is not a key, so
        /// ReadProperty skips its value. The JSON name "message" fills ResponseMessage, not a
        /// property called Message. The numbers must match the case labels in ReadProperty.
        /// </summary>
        private static readonly global::System.Collections.Generic.Dictionary<string, int> _propertyMap = new global::System.Collections.Generic.Dictionary<string, int>(10, global::System.StringComparer.OrdinalIgnoreCase) { { "TYPE", 0 }, { "IMPRESSIONID", 1 }, { "STORIES", 2 }, { "USERS", 3 }, { "MESSAGE", 4 }, { "CODE", 5 }, { "ERROR_TYPE", 6 }, { "ERROR_CODE", 7 }, { "ERROR", 8 }, { "RESULT", 9 } };
        
        /// <summary>
        /// An unmatched name maps to -1 and its value is skipped whole, so unknown fields do not
        /// stop the read. Each branch returns once its reader has set overChar.
        /// </summary>
        protected override void ReadProperty(global::Solridex.Business.Contracts.InterstitialsData entity, string propertyName, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, - 1))
            {
                case 0:
                    this.ReadTypeValue(entity, reader, out overChar);
                    return;
                case 1:
                    this.ReadImpressionIdValue(entity, reader, out overChar);
                    return;
                case 2:
                    this.ReadStoriesValue(entity, reader, out overChar);
                    return;
                case 3:
                    this.ReadUsersValue(entity, reader, out overChar);
                    return;
                case 4:
                    // Index 4 comes from the JSON name "message" and is stored in ResponseMessage.
                    this.ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                case 5:
                    this.ReadCodeValue(entity, reader, out overChar);
                    return;
                case 6:
                    this.ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                case 7:
                    this.ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                case 8:
                    this.ReadErrorValue(entity, reader, out overChar);
                    return;
                case 9:
                    this.ReadResultValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }
        
        /// <summary>
        /// String fields skip whitespace, then parse a string that starts at the first character
        /// found. ImpressionId, ErrorType and Result are read the same way.
        /// </summary>
        private void ReadTypeValue(global::Solridex.Business.Contracts.InterstitialsData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            entity.Type = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadImpressionIdValue(global::Solridex.Business.Contracts.InterstitialsData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            entity.ImpressionId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// Stores Stories as an array whether the JSON holds an array or one StoryData object. A
        /// single object gives length 1, "[]" gives an empty array, and "[s1,s2,s3]" gives three
        /// items in order. Any other collection type leaves Stories unchanged.
        /// </summary>
        private void ReadStoriesValue(global::Solridex.Business.Contracts.InterstitialsData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)
            {
                global::System.Collections.Generic.List<global::Solridex.Business.Contracts.StoryData> collItems1 = new global::System.Collections.Generic.List<global::Solridex.Business.Contracts.StoryData>();
                global::Solridex.Business.Contracts.StoryData item1 = null;
                // In the single-item case, OpenCollection has already read the item's opening
                // character, so the code passes overChar.Value on to the StoryData serializer.
                item1 = SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                collItems1.Add(item1);
                entity.Stories = collItems1.ToArray();
                return;
            }
            if (collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)
            {
                global::System.Collections.Generic.List<global::Solridex.Business.Contracts.StoryData> collItems2 = new global::System.Collections.Generic.List<global::Solridex.Business.Contracts.StoryData>();
                global::Solridex.Business.Contracts.StoryData item2 = null;
                // The loop ends when MoveToNextCollectionItem reports no more items. Between
                // calls, overChar carries any character the previous item read past its end.
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    // Starts each story from the carried character if present; otherwise reads the
                    // next non-whitespace character.
                    item2 = SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    collItems2.Add(item2);
                }
                entity.Stories = collItems2.ToArray();
            }
        }
        
        /// <summary>
        /// Works the same way as ReadStoriesValue but fills Users with UserData items. A lone
        /// object becomes a one-element array, and a result that is neither a single item nor a
        /// collection leaves Users as it was.
        /// </summary>
        private void ReadUsersValue(global::Solridex.Business.Contracts.InterstitialsData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)
            {
                global::System.Collections.Generic.List<global::Solridex.Business.Contracts.UserData> collItems1 = new global::System.Collections.Generic.List<global::Solridex.Business.Contracts.UserData>();
                global::Solridex.Business.Contracts.UserData item1 = null;
                // Passes overChar.Value because OpenCollection has already consumed the single
                // user's first character.
                item1 = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                collItems1.Add(item1);
                entity.Users = collItems1.ToArray();
                return;
            }
            if (collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)
            {
                global::System.Collections.Generic.List<global::Solridex.Business.Contracts.UserData> collItems2 = new global::System.Collections.Generic.List<global::Solridex.Business.Contracts.UserData>();
                global::Solridex.Business.Contracts.UserData item2 = null;
                // overChar is passed by reference, so each iteration sees the character the
                // previous item left behind.
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    item2 = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    collItems2.Add(item2);
                }
                entity.Users = collItems2.ToArray();
            }
        }
        
        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.InterstitialsData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            // The ResponseMessageBase custom serializer parses this value from its first
            // non-whitespace character. SerializeCore writes it back with the same serializer
            // under "message".
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadCodeValue(global::Solridex.Business.Contracts.InterstitialsData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            // ReadNullableInteger allows Code to end up without a value. SerializeCore relies on
            // this when it leaves "code" out.
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.InterstitialsData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.InterstitialsData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            // ErrorCode comes from the JSON name "error_code" and is nullable in the same way as
            // Code.
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorValue(global::Solridex.Business.Contracts.InterstitialsData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            // The error object goes to the ResponseErrorData custom serializer, which also writes
            // it in SerializeCore.
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResultValue(global::Solridex.Business.Contracts.InterstitialsData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// A null entity is written as null. Otherwise fields are written in the same order as the
        /// map: reference fields only when not null, and nullable integers only when HasValue.
        /// </summary>
        protected override void SerializeCore(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.InterstitialsData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            using (global::Umbrella.Web.Serialization.Json.JsonWriterExtensions.JsonObjectWriter o = writer.OpenObject())
            {
                var value0 = entity.Type;
                if (value0 != null)
                {
                    o.WritePropertyName("type");
                    writer.WriteStringValue(value0);
                }
                var value1 = entity.ImpressionId;
                if (value1 != null)
                {
                    o.WritePropertyName("impressionId");
                    writer.WriteStringValue(value1);
                }
                var value2 = entity.Stories;
                if (value2 != null)
                {
                    o.WritePropertyName("stories");
                    // The stories array is built by hand. "[" comes after the name, the first item
                    // has no comma, each later item is preceded by ",", and "]" closes it. An
                    // empty Stories gives "[]".
                    writer.Write('[');
                    var enumerator2 = value2.GetEnumerator();
                    if (enumerator2.MoveNext())
                    {
                        var item0 = (global::Solridex.Business.Contracts.StoryData)enumerator2.Current;
                        // A null story is written as JSON null rather than passed to the StoryData
                        // serializer.
                        if (item0 == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Serialize(writer, item0);
                        }
                        while (enumerator2.MoveNext())
                        {
                            writer.Write(',');
                            var subitem0 = (global::Solridex.Business.Contracts.StoryData)enumerator2.Current;
                            if (subitem0 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Serialize(writer, subitem0);
                            }
                        }
                    }
                    writer.Write(']');
                }
                var value3 = entity.Users;
                if (value3 != null)
                {
                    o.WritePropertyName("users");
                    // Users is written with the same pattern as stories. For [u1, null], the
                    // output is u1 followed by ,null.
                    writer.Write('[');
                    var enumerator3 = value3.GetEnumerator();
                    if (enumerator3.MoveNext())
                    {
                        var item1 = (global::Solridex.Business.Contracts.UserData)enumerator3.Current;
                        if (item1 == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, item1);
                        }
                        while (enumerator3.MoveNext())
                        {
                            writer.Write(',');
                            var subitem1 = (global::Solridex.Business.Contracts.UserData)enumerator3.Current;
                            if (subitem1 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, subitem1);
                            }
                        }
                    }
                    writer.Write(']');
                }
                var value4 = entity.ResponseMessage;
                if (value4 != null)
                {
                    o.WritePropertyName("message");
                    // The ResponseMessageBase custom serializer writes the nested value directly
                    // after the "message" name.
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, value4);
                }
                var value5 = entity.Code;
                // Writes "code" only when it has a value. The int is widened to long before
                // writing, so a Code of 404 is written as 404.
                if (value5.HasValue)
                {
                    o.WritePropertyName("code");
                    writer.Write((long)value5.Value);
                }
                var value6 = entity.ErrorType;
                if (value6 != null)
                {
                    o.WritePropertyName("error_type");
                    writer.WriteStringValue(value6);
                }
                var value7 = entity.ErrorCode;
                // Same rule as code: a missing ErrorCode is left out rather than written as null.
                if (value7.HasValue)
                {
                    o.WritePropertyName("error_code");
                    writer.Write((long)value7.Value);
                }
                var value8 = entity.Error;
                if (value8 != null)
                {
                    o.WritePropertyName("error");
                    // The ResponseErrorData custom serializer writes the error object directly
                    // after the "error" name.
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, value8);
                }
                var value9 = entity.Result;
                // Result is the last field. Nothing in this object is written unconditionally, so
                // an entity with every field unset gives an object with no properties.
                if (value9 != null)
                {
                    o.WritePropertyName("result");
                    writer.WriteStringValue(value9);
                }
            }
        }
    }
}
