/*
 * Reads and writes DiscoverSectionData as JSON. While reading, the base serializer passes each
 * property name to ReadProperty. ReadProperty maps the name to an index without regard to case and
 * calls one reader per field. Nested ElementData and ShowData values go to the shared Instance of
 * those types' serializers. Each reader starts from a character taken from the stream and returns
 * in overChar any character it read beyond its value, so the next step can resume there.
 * SerializeCore does the reverse: it writes camel-case names in a fixed order and leaves out null
 * fields.
 */
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;
using System.Collections.Generic;
using System;
namespace Solridex.Support.Serialization
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_DiscoverSectionData_StaticJsonSerializer : global::Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<global::Solridex.Business.Contracts.DiscoverSectionData>
    {
        /// <summary>
        /// Each call builds a separate serializer object. Code in this class reaches the shared one
        /// through Instance.
        /// </summary>
        public SolridexBusinessContracts_DiscoverSectionData_StaticJsonSerializer()
            : base(false)
        {
        }
        
        /// <summary>
        /// Builds one serializer on first access and keeps it in _instance. Later calls, including
        /// those from other serializers that nest this type, get the same object back.
        /// </summary>
        public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.DiscoverSectionData> Instance
        {
            get
            {
                return _instance ?? (_instance = new SolridexBusinessContracts_DiscoverSectionData_StaticJsonSerializer());
            }
        }
        
        private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.DiscoverSectionData> _instance = null;
        
        /// <summary>
        /// Keys are the JSON names in upper case. Because lookup uses OrdinalIgnoreCase,
        /// "listType", "LISTTYPE" and "listtype" all give 6. The numbers are only labels for the
        /// switch in ReadProperty and must stay in step with it. The capacity of 8 matches the
        /// number of entries.
        /// </summary>
        private static readonly global::System.Collections.Generic.Dictionary<string, int> _propertyMap = new global::System.Collections.Generic.Dictionary<string, int>(8, global::System.StringComparer.OrdinalIgnoreCase) { { "ID", 0 }, { "TITLE", 1 }, { "SUBTITLE", 2 }, { "ELEMENTS", 3 }, { "URL", 4 }, { "SHOW", 5 }, { "LISTTYPE", 6 }, { "FEATURED", 7 } };
        
        /// <summary>
        /// A name not in the map gets -1 from GetValueOrDefault and falls to the default branch.
        /// That branch skips the whole value, so reading goes on with the next property. Each case
        /// returns right after its reader because that reader has already set overChar.
        /// </summary>
        protected override void ReadProperty(global::Solridex.Business.Contracts.DiscoverSectionData entity, string propertyName, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, - 1))
            {
                case 0:
                    this.ReadIdValue(entity, reader, out overChar);
                    return;
                case 1:
                    this.ReadTitleValue(entity, reader, out overChar);
                    return;
                case 2:
                    this.ReadSubtitleValue(entity, reader, out overChar);
                    return;
                case 3:
                    this.ReadElementsValue(entity, reader, out overChar);
                    return;
                case 4:
                    this.ReadUrlValue(entity, reader, out overChar);
                    return;
                case 5:
                    this.ReadShowValue(entity, reader, out overChar);
                    return;
                case 6:
                    this.ReadListTypeValue(entity, reader, out overChar);
                    return;
                // The JSON name featured fills IsFeatured. SerializeCore writes the same name
                // back, so the value survives a write followed by a read.
                case 7:
                    this.ReadIsFeaturedValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }
        
        /// <summary>
        /// Skips whitespace to find the value's first character, then has the reader parse a string
        /// from it. The title, subtitle, url and listType readers below follow the same steps.
        /// </summary>
        private void ReadIdValue(global::Solridex.Business.Contracts.DiscoverSectionData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadTitleValue(global::Solridex.Business.Contracts.DiscoverSectionData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            entity.Title = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadSubtitleValue(global::Solridex.Business.Contracts.DiscoverSectionData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            entity.Subtitle = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// Accepts either a JSON array or a single ElementData value and stores an array in both
        /// cases. A lone object becomes a one-element array, "[]" becomes an empty array, and
        /// "[a,b]" becomes two elements in input order. If OpenCollection reports any other kind of
        /// value, Elements keeps whatever it held before.
        /// </summary>
        private void ReadElementsValue(global::Solridex.Business.Contracts.DiscoverSectionData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)
            {
                global::System.Collections.Generic.List<global::Solridex.Business.Contracts.ElementData> collItems1 = new global::System.Collections.Generic.List<global::Solridex.Business.Contracts.ElementData>();
                global::Solridex.Business.Contracts.ElementData item1 = null;
                // OpenCollection has already consumed the single item's opening character and
                // returns it in overChar. That is why the code passes overChar.Value here instead
                // of reading a new character.
                item1 = SolridexBusinessContracts_ElementData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                collItems1.Add(item1);
                entity.Elements = collItems1.ToArray();
                return;
            }
            if (collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)
            {
                global::System.Collections.Generic.List<global::Solridex.Business.Contracts.ElementData> collItems2 = new global::System.Collections.Generic.List<global::Solridex.Business.Contracts.ElementData>();
                global::Solridex.Business.Contracts.ElementData item2 = null;
                // Returns false at the end of the array. It updates overChar by reference, so the
                // item reader can start from a character that was already read.
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    // Uses the carried character if there is one; otherwise reads the next
                    // non-whitespace character as the start of the item.
                    item2 = SolridexBusinessContracts_ElementData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    collItems2.Add(item2);
                }
                entity.Elements = collItems2.ToArray();
            }
        }
        
        private void ReadUrlValue(global::Solridex.Business.Contracts.DiscoverSectionData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            entity.Url = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadShowValue(global::Solridex.Business.Contracts.DiscoverSectionData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            // The ShowData serializer parses the nested object, starting from the first
            // non-whitespace character read here.
            entity.Show = SolridexBusinessContracts_ShowData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadListTypeValue(global::Solridex.Business.Contracts.DiscoverSectionData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            entity.ListType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadIsFeaturedValue(global::Solridex.Business.Contracts.DiscoverSectionData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out global::System.Nullable<char> overChar)
        {
            // Parses a JSON boolean from the first non-whitespace character and stores it in
            // IsFeatured.
            entity.IsFeatured = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// A null entity is written as the JSON literal null. Reference-typed fields that are null
        /// are left out, so reading this output back leaves those properties unset rather than
        /// null.
        /// </summary>
        protected override void SerializeCore(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.DiscoverSectionData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            using (global::Umbrella.Web.Serialization.Json.JsonWriterExtensions.JsonObjectWriter o = writer.OpenObject())
            {
                var value0 = entity.Id;
                if (value0 != null)
                {
                    o.WritePropertyName("id");
                    writer.WriteStringValue(value0);
                }
                var value1 = entity.Title;
                if (value1 != null)
                {
                    o.WritePropertyName("title");
                    writer.WriteStringValue(value1);
                }
                var value2 = entity.Subtitle;
                if (value2 != null)
                {
                    o.WritePropertyName("subtitle");
                    writer.WriteStringValue(value2);
                }
                var value3 = entity.Elements;
                if (value3 != null)
                {
                    o.WritePropertyName("elements");
                    // The array is written by hand after its name. An empty Elements gives "[]".
                    // For [a, null, b], the first item is written with no comma and each later
                    // item gets one in front, giving a,null,b.
                    writer.Write('[');
                    var enumerator3 = value3.GetEnumerator();
                    if (enumerator3.MoveNext())
                    {
                        var item0 = (global::Solridex.Business.Contracts.ElementData)enumerator3.Current;
                        // Null entries in the array are written as JSON null instead of being
                        // passed to the element serializer.
                        if (item0 == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_ElementData_StaticJsonSerializer.Instance.Serialize(writer, item0);
                        }
                        // Every item after the first is preceded by a comma, so the output never
                        // has a trailing comma.
                        while (enumerator3.MoveNext())
                        {
                            writer.Write(',');
                            var subitem0 = (global::Solridex.Business.Contracts.ElementData)enumerator3.Current;
                            if (subitem0 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_ElementData_StaticJsonSerializer.Instance.Serialize(writer, subitem0);
                            }
                        }
                    }
                    writer.Write(']');
                }
                var value4 = entity.Url;
                if (value4 != null)
                {
                    o.WritePropertyName("url");
                    writer.WriteStringValue(value4);
                }
                var value5 = entity.Show;
                if (value5 != null)
                {
                    o.WritePropertyName("show");
                    // The ShowData serializer writes the nested object directly after the property
                    // name.
                    SolridexBusinessContracts_ShowData_StaticJsonSerializer.Instance.Serialize(writer, value5);
                }
                var value6 = entity.ListType;
                if (value6 != null)
                {
                    o.WritePropertyName("listType");
                    writer.WriteStringValue(value6);
                }
                // IsFeatured is not nullable, so featured is always written, even when it is
                // false.
                o.WritePropertyName("featured");
                writer.Write(entity.IsFeatured);
            }
        }
    }
}
