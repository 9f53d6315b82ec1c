/*
 * Converts three contract types to and from JSON with per-property reader and writer code built on
 * the Umbrella static serializer base: SupportNodeData, ReportExtraData and CategoryData. For
 * reading, ReadProperty receives a property name and looks it up in a static map that ignores
 * case. It then dispatches to a Read…Value method that parses the value straight into the entity.
 * Each read hands a nullable leftover character (overChar) back out, so the next token can start
 * from a character the reader has already consumed. For writing, SerializeCore emits an object
 * that skips unset properties. Nested values go to other serializers through their shared Instance
 * properties.
 */
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization {
    /// <summary>
    /// Reads and writes SupportNodeData: five plain strings, a string array, a nested
    /// ReportFlowData, an array of ReportExtraData and a boolean flag.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_SupportNodeData_StaticJsonSerializer : global::Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<global::Solridex.Business.Contracts.SupportNodeData> {
        
        /// <summary>
        /// The class has no instance fields, so a single object can serve every call; Instance
        /// hands out that shared object.
        /// </summary>
        public SolridexBusinessContracts_SupportNodeData_StaticJsonSerializer() : 
                base(false) {
        }
        
        /// <summary>
        /// Shared serializer, created on the first access and cached in _instance. Other
        /// serializers in this file reach it, and it reaches theirs, through these properties
        /// rather than by constructing new ones.
        /// </summary>
        public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.SupportNodeData> Instance {
            get {
                return (_instance ?? (_instance = new SolridexBusinessContracts_SupportNodeData_StaticJsonSerializer()));
            }
        }
        
        /// <summary>
        /// Turns a JSON property name into the matching setter. The name is looked up in
        /// _propertyMap, whose comparer ignores case, so "id", "Id" and "ID" all land on case 0. A
        /// name that is not in the map yields -1 and falls to the default branch. Every branch
        /// assigns overChar, because parsing continues from that character.
        /// </summary>
        protected override void ReadProperty(global::Solridex.Business.Contracts.SupportNodeData entity, string propertyName, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
                case 0:
                    this.ReadIdValue(entity, reader, out overChar);
                    return;
                case 1:
                    this.ReadTypeValue(entity, reader, out overChar);
                    return;
                case 2:
                    this.ReadTitleValue(entity, reader, out overChar);
                    return;
                case 3:
                    this.ReadSubtitleValue(entity, reader, out overChar);
                    return;
                case 4:
                    this.ReadZendeskStringValue(entity, reader, out overChar);
                    return;
                case 5:
                    this.ReadZendeskFieldsValue(entity, reader, out overChar);
                    return;
                case 6:
                    this.ReadNextValue(entity, reader, out overChar);
                    return;
                case 7:
                    this.ReadExtrasValue(entity, reader, out overChar);
                    return;
                case 8:
                    this.ReadSubmittableValue(entity, reader, out overChar);
                    return;
                // Unrecognised properties are consumed and discarded rather than rejected. For
                // example, {"id":"a","other":{"x":1}} still fills Id, and the whole "other" value
                // is skipped.
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }
        
        /// <summary>
        /// The scalar readers share one pattern: fetch the value's first non-whitespace character,
        /// pass it to the typed read, and return the reader's leftover character through overChar.
        /// </summary>
        private void ReadIdValue(global::Solridex.Business.Contracts.SupportNodeData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadTypeValue(global::Solridex.Business.Contracts.SupportNodeData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Type = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadTitleValue(global::Solridex.Business.Contracts.SupportNodeData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Title = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadSubtitleValue(global::Solridex.Business.Contracts.SupportNodeData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Subtitle = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadZendeskStringValue(global::Solridex.Business.Contracts.SupportNodeData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.ZendeskString = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// Accepts either a JSON array or a lone value for zendeskFields, and stores an array in
        /// both cases: "a" becomes a one-element array and ["a","b"] a two-element one. If
        /// OpenCollection reports some other kind, neither branch runs and ZendeskFields keeps the
        /// value it already had.
        /// </summary>
        private void ReadZendeskFieldsValue(global::Solridex.Business.Contracts.SupportNodeData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if ((collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)) {
                global::System.Collections.Generic.List<string> items = new global::System.Collections.Generic.List<string>();
                string item = default(string);
                // In the single-item case, OpenCollection has already consumed the value's first
                // character and returned it in overChar. That character is passed on instead of
                // reading a fresh one.
                item = reader.ReadString(overChar.Value, out overChar);
                items.Add(item);
                // The single value is wrapped in an array, so callers see the same shape as for a
                // JSON array.
                entity.ZendeskFields = items.ToArray();
                return;
            }
            if ((collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)) {
                global::System.Collections.Generic.List<string> items = new global::System.Collections.Generic.List<string>();
                string item = default(string);
                // Loops while MoveToNextCollectionItem reports another element, and updates
                // overChar by ref on each step.
                while (reader.MoveToNextCollectionItem(ref overChar)) {
                    // Uses the character the reader already holds when there is one, and otherwise
                    // reads the next non-whitespace character. This way no character is lost or
                    // read twice between elements.
                    item = reader.ReadString(overChar.HasValue ? overChar.GetValueOrDefault() : reader.ReadNonWhiteSpaceChar(), out overChar);
                    items.Add(item);
                }
                // If the loop finds no elements, ZendeskFields becomes a zero-length array rather
                // than null.
                entity.ZendeskFields = items.ToArray();
            }
        }
        
        /// <summary>
        /// Parsing of the nested value is handed to the ReportFlowData serializer, which returns
        /// the built object and the character left after it.
        /// </summary>
        private void ReadNextValue(global::Solridex.Business.Contracts.SupportNodeData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Next = global::Solridex.Support.Serialization.SolridexBusinessContracts_ReportFlowData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// Same single-or-array handling as ReadZendeskFieldsValue, but the ReportExtraData
        /// serializer parses each element. A lone {"url":"u"} therefore yields an Extras array with
        /// one element.
        /// </summary>
        private void ReadExtrasValue(global::Solridex.Business.Contracts.SupportNodeData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if ((collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)) {
                global::System.Collections.Generic.List<global::Solridex.Business.Contracts.ReportExtraData> items = new global::System.Collections.Generic.List<global::Solridex.Business.Contracts.ReportExtraData>();
                global::Solridex.Business.Contracts.ReportExtraData item = default(global::Solridex.Business.Contracts.ReportExtraData);
                // overChar carries the element's first character, which OpenCollection has already
                // consumed.
                item = global::Solridex.Support.Serialization.SolridexBusinessContracts_ReportExtraData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                items.Add(item);
                entity.Extras = items.ToArray();
                return;
            }
            if ((collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)) {
                global::System.Collections.Generic.List<global::Solridex.Business.Contracts.ReportExtraData> items = new global::System.Collections.Generic.List<global::Solridex.Business.Contracts.ReportExtraData>();
                global::Solridex.Business.Contracts.ReportExtraData item = default(global::Solridex.Business.Contracts.ReportExtraData);
                while (reader.MoveToNextCollectionItem(ref overChar)) {
                    // The element starts from the held character when present, otherwise from a
                    // freshly read one, as in the string-array loop.
                    item = global::Solridex.Support.Serialization.SolridexBusinessContracts_ReportExtraData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.HasValue ? overChar.GetValueOrDefault() : reader.ReadNonWhiteSpaceChar(), out overChar);
                    items.Add(item);
                }
                // An array with no elements gives a zero-length Extras array.
                entity.Extras = items.ToArray();
            }
        }
        
        /// <summary>
        /// The submittable flag goes through the reader's boolean parser.
        /// </summary>
        private void ReadSubmittableValue(global::Solridex.Business.Contracts.SupportNodeData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Submittable = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// Writes one SupportNodeData as a JSON object, or a JSON null when the entity itself is
        /// null. Each property is read once into a local, so the value tested is the value written.
        /// Names are emitted in lower camel case, and they read back because _propertyMap ignores
        /// case.
        /// </summary>
        protected override void SerializeCore(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.SupportNodeData entity) {
            if ((entity == null)) {
                writer.WriteNullValue();
                return;
            }
            // Property names go through objectWriter while values go straight to writer. Each name
            // call must therefore be followed by exactly one value write before the next name.
            using(global::Umbrella.Web.Serialization.Json.JsonWriterExtensions.JsonObjectWriter objectWriter = writer.OpenObject()) {
                global::System.String idCache = entity.Id;
                // Null properties are left out rather than written as null. On reading, a name
                // that is absent is never dispatched, so the entity keeps its existing value.
                if ((idCache != null)) {
                    objectWriter.WritePropertyName("id");
                    writer.WriteStringValue(idCache);
                }
                global::System.String typeCache = entity.Type;
                if ((typeCache != null)) {
                    objectWriter.WritePropertyName("type");
                    writer.WriteStringValue(typeCache);
                }
                global::System.String titleCache = entity.Title;
                if ((titleCache != null)) {
                    objectWriter.WritePropertyName("title");
                    writer.WriteStringValue(titleCache);
                }
                global::System.String subtitleCache = entity.Subtitle;
                if ((subtitleCache != null)) {
                    objectWriter.WritePropertyName("subtitle");
                    writer.WriteStringValue(subtitleCache);
                }
                global::System.String zendeskStringCache = entity.ZendeskString;
                if ((zendeskStringCache != null)) {
                    objectWriter.WritePropertyName("zendeskString");
                    writer.WriteStringValue(zendeskStringCache);
                }
                // The string array is written only when it is not null. A zero-length array is
                // still written.
                global::System.String[] zendeskFieldsCache = entity.ZendeskFields;
                if ((zendeskFieldsCache != null)) {
                    objectWriter.WritePropertyName("zendeskFields");
                    // Arrays are written by hand: an opening bracket, the first element, a comma
                    // before each later element, then a closing bracket. Two elements give
                    // ["a","b"] with no trailing comma, and a zero-length array gives [].
                    writer.Write('[');
                    global::System.Collections.IEnumerator enumerator = zendeskFieldsCache.GetEnumerator();
                    if (enumerator.MoveNext()) {
                        writer.WriteStringValue(((global::System.String)(enumerator.Current)));
                        while (enumerator.MoveNext()) {
                            writer.Write(',');
                            writer.WriteStringValue(((global::System.String)(enumerator.Current)));
                        }
                    }
                    writer.Write(']');
                }
                global::Solridex.Business.Contracts.ReportFlowData nextCache = entity.Next;
                // The nested ReportFlowData is written by its own serializer directly after the
                // property name.
                if ((nextCache != null)) {
                    objectWriter.WritePropertyName("next");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_ReportFlowData_StaticJsonSerializer.Instance.Serialize(writer, nextCache);
                }
                global::Solridex.Business.Contracts.ReportExtraData[] extrasCache = entity.Extras;
                if ((extrasCache != null)) {
                    objectWriter.WritePropertyName("extras");
                    writer.Write('[');
                    // The same bracket-and-comma pattern as the string array, with each element
                    // written by the ReportExtraData serializer.
                    global::System.Collections.IEnumerator enumerator = extrasCache.GetEnumerator();
                    if (enumerator.MoveNext()) {
                        global::Solridex.Business.Contracts.ReportExtraData item = ((global::Solridex.Business.Contracts.ReportExtraData)(enumerator.Current));
                        // Null elements inside Extras are written as JSON null, so the element
                        // count and positions are kept.
                        if ((item == null)) {
                            writer.WriteNullValue();
                        }
                        else {
                            global::Solridex.Support.Serialization.SolridexBusinessContracts_ReportExtraData_StaticJsonSerializer.Instance.Serialize(writer, item);
                        }
                        // Later elements get the separating comma first, then the same null check.
                        while (enumerator.MoveNext()) {
                            writer.Write(',');
                            item = ((global::Solridex.Business.Contracts.ReportExtraData)(enumerator.Current));
                            if ((item == null)) {
                                writer.WriteNullValue();
                            }
                            else {
                                global::Solridex.Support.Serialization.SolridexBusinessContracts_ReportExtraData_StaticJsonSerializer.Instance.Serialize(writer, item);
                            }
                        }
                    }
                    writer.Write(']');
                }
                // Submittable is a non-nullable bool, so it is written on every object, including
                // when it is false.
                objectWriter.WritePropertyName("submittable");
                writer.Write(entity.Submittable);
            }
        }
        
        /// <summary>
        /// Backing store for Instance; it stays null until the first access.
        /// </summary>
        private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.SupportNodeData> _instance = null;
        
        /// <summary>
        /// Keys are the JSON names in upper case, and the values are the case numbers in
        /// ReadProperty. The ignore-case comparer lets them match the camel-case names that
        /// SerializeCore writes. Adding a property needs a new key here, a matching case and a
        /// write block, with the numbers kept in step. The capacity of 9 equals the entry count.
        /// </summary>
        private static readonly global::System.Collections.Generic.Dictionary<string, int> _propertyMap = new global::System.Collections.Generic.Dictionary<string, int>(9, global::System.StringComparer.OrdinalIgnoreCase) {
                {
                    "ID",
                    0},
                {
                    "TYPE",
                    1},
                {
                    "TITLE",
                    2},
                {
                    "SUBTITLE",
                    3},
                {
                    "ZENDESKSTRING",
                    4},
                {
                    "ZENDESKFIELDS",
                    5},
                {
                    "NEXT",
                    6},
                {
                    "EXTRAS",
                    7},
                {
                    "SUBMITTABLE",
                    8}};
    }
}
namespace Solridex.Support.Serialization {
    /// <summary>
    /// Reads and writes ReportExtraData, an object of three optional strings. The SupportNodeData
    /// serializer uses this class's Instance for each Extras element, in both directions.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ReportExtraData_StaticJsonSerializer : global::Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<global::Solridex.Business.Contracts.ReportExtraData> {
        
        /// <summary>
        /// No instance fields, so the one object behind Instance can be shared by every caller.
        /// </summary>
        public SolridexBusinessContracts_ReportExtraData_StaticJsonSerializer() : 
                base(false) {
        }
        
        /// <summary>
        /// Created on first use and then reused. Every nested Extras element read or written above
        /// goes through this property.
        /// </summary>
        public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ReportExtraData> Instance {
            get {
                return (_instance ?? (_instance = new SolridexBusinessContracts_ReportExtraData_StaticJsonSerializer()));
            }
        }
        
        /// <summary>
        /// Dispatch works as in the SupportNodeData serializer: url, action and selectedStateText,
        /// in any letter case, map to cases 0 to 2.
        /// </summary>
        protected override void ReadProperty(global::Solridex.Business.Contracts.ReportExtraData entity, string propertyName, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
                case 0:
                    this.ReadUrlValue(entity, reader, out overChar);
                    return;
                case 1:
                    this.ReadActionValue(entity, reader, out overChar);
                    return;
                case 2:
                    this.ReadSelectedStateTextValue(entity, reader, out overChar);
                    return;
                // Any other property is skipped in full. An unexpected nested object or array
                // inside an element therefore does not end the element early.
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }
        
        /// <summary>
        /// Each of the three readers parses a string value and passes the reader's leftover
        /// character back out through overChar.
        /// </summary>
        private void ReadUrlValue(global::Solridex.Business.Contracts.ReportExtraData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Url = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadActionValue(global::Solridex.Business.Contracts.ReportExtraData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Action = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadSelectedStateTextValue(global::Solridex.Business.Contracts.ReportExtraData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.SelectedStateText = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// Writes only the non-null strings, so an entity with all three unset becomes {} rather
        /// than null. Only a null entity itself produces JSON null, which is also what the Extras
        /// loop above writes for null elements.
        /// </summary>
        protected override void SerializeCore(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.ReportExtraData entity) {
            if ((entity == null)) {
                writer.WriteNullValue();
                return;
            }
            using(global::Umbrella.Web.Serialization.Json.JsonWriterExtensions.JsonObjectWriter objectWriter = writer.OpenObject()) {
                // Each property is read once into a local before the null test and the write.
                global::System.String urlCache = entity.Url;
                if ((urlCache != null)) {
                    objectWriter.WritePropertyName("url");
                    writer.WriteStringValue(urlCache);
                }
                global::System.String actionCache = entity.Action;
                if ((actionCache != null)) {
                    objectWriter.WritePropertyName("action");
                    writer.WriteStringValue(actionCache);
                }
                global::System.String selectedStateTextCache = entity.SelectedStateText;
                if ((selectedStateTextCache != null)) {
                    objectWriter.WritePropertyName("selectedStateText");
                    writer.WriteStringValue(selectedStateTextCache);
                }
            }
        }
        
        /// <summary>
        /// Backing store for Instance; it stays null until the first access.
        /// </summary>
        private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ReportExtraData> _instance = null;
        
        /// <summary>
        /// Three upper-case keys that match, case-insensitively, the camel-case names written
        /// above. The numbers must stay aligned with the cases in ReadProperty.
        /// </summary>
        private static readonly global::System.Collections.Generic.Dictionary<string, int> _propertyMap = new global::System.Collections.Generic.Dictionary<string, int>(3, global::System.StringComparer.OrdinalIgnoreCase) {
                {
                    "URL",
                    0},
                {
                    "ACTION",
                    1},
                {
                    "SELECTEDSTATETEXT",
                    2}};
    }
}
namespace Solridex.Support.Serialization {
    
    
    /// <summary>
    /// Reads and writes CategoryData. Several JSON names differ from the member names: NameEnglish
    /// is "name_english", ResponseMessage is "message", and ErrorType and ErrorCode use snake case.
    /// Two members are nullable integers, and two are nested objects handled by custom serializers.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_CategoryData_StaticJsonSerializer : global::Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<global::Solridex.Business.Contracts.CategoryData> {
        
        /// <summary>
        /// Like the other two serializers, it holds no per-instance state, so Instance can share
        /// one object.
        /// </summary>
        public SolridexBusinessContracts_CategoryData_StaticJsonSerializer() : 
                base(false) {
        }
        
        /// <summary>
        /// Lazily created shared serializer, stored in _instance on the first access.
        /// </summary>
        public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.CategoryData> Instance {
            get {
                return (_instance ?? (_instance = new SolridexBusinessContracts_CategoryData_StaticJsonSerializer()));
            }
        }
        
        /// <summary>
        /// Maps the ten known names to cases 0 to 9 through _propertyMap. Names are matched
        /// including their underscores, so "error_code" reaches case 7, while "errorCode" is not
        /// found and is skipped.
        /// </summary>
        protected override void ReadProperty(global::Solridex.Business.Contracts.CategoryData entity, string propertyName, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
                case 0:
                    this.ReadIdValue(entity, reader, out overChar);
                    return;
                case 1:
                    this.ReadNameValue(entity, reader, out overChar);
                    return;
                case 2:
                    this.ReadNameEnglishValue(entity, reader, out overChar);
                    return;
                case 3:
                    this.ReadRolesValue(entity, reader, out overChar);
                    return;
                case 4:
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
                // Unknown properties are skipped so the rest of the object can still be read.
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }
        
        /// <summary>
        /// String members share the same read pattern: the first non-whitespace character goes in,
        /// and the leftover character comes out through overChar.
        /// </summary>
        private void ReadIdValue(global::Solridex.Business.Contracts.CategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadNameValue(global::Solridex.Business.Contracts.CategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Name = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadNameEnglishValue(global::Solridex.Business.Contracts.CategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.NameEnglish = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// Roles accepts a lone string or an array, exactly like zendeskFields above. "admin"
        /// becomes a one-element array, and an array with no elements becomes a zero-length one.
        /// </summary>
        private void ReadRolesValue(global::Solridex.Business.Contracts.CategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if ((collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)) {
                global::System.Collections.Generic.List<string> items = new global::System.Collections.Generic.List<string>();
                string item = default(string);
                // OpenCollection has already consumed the lone value's first character and
                // returned it in overChar.
                item = reader.ReadString(overChar.Value, out overChar);
                items.Add(item);
                entity.Roles = items.ToArray();
                return;
            }
            if ((collectionType == global::Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)) {
                global::System.Collections.Generic.List<string> items = new global::System.Collections.Generic.List<string>();
                string item = default(string);
                while (reader.MoveToNextCollectionItem(ref overChar)) {
                    // Starts each element from the held character if there is one, otherwise from
                    // the next non-whitespace character.
                    item = reader.ReadString(overChar.HasValue ? overChar.GetValueOrDefault() : reader.ReadNonWhiteSpaceChar(), out overChar);
                    items.Add(item);
                }
                entity.Roles = items.ToArray();
            }
        }
        
        /// <summary>
        /// The "message" value is parsed by a custom serializer for ResponseMessageBase. It
        /// receives the value's first character and returns the leftover character like the other
        /// readers.
        /// </summary>
        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.CategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.ResponseMessage = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// Code goes through the reader's nullable integer parser into an int? member.
        /// </summary>
        private void ReadCodeValue(global::Solridex.Business.Contracts.CategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.CategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// Same nullable integer parse as Code, for the "error_code" name.
        /// </summary>
        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.CategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// The "error" value is handed to the custom ResponseErrorData serializer.
        /// </summary>
        private void ReadErrorValue(global::Solridex.Business.Contracts.CategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Error = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        private void ReadResultValue(global::Solridex.Business.Contracts.CategoryData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar) {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        
        /// <summary>
        /// Writes CategoryData under the JSON names from _propertyMap in lower case, skipping null
        /// strings, arrays and objects, and integers that have no value. An entity with nothing set
        /// becomes {}.
        /// </summary>
        protected override void SerializeCore(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.CategoryData entity) {
            if ((entity == null)) {
                writer.WriteNullValue();
                return;
            }
            using(global::Umbrella.Web.Serialization.Json.JsonWriterExtensions.JsonObjectWriter objectWriter = writer.OpenObject()) {
                string idCache = entity.Id;
                if ((idCache != null)) {
                    objectWriter.WritePropertyName("id");
                    writer.WriteStringValue(idCache);
                }
                string nameCache = entity.Name;
                if ((nameCache != null)) {
                    objectWriter.WritePropertyName("name");
                    writer.WriteStringValue(nameCache);
                }
                string nameEnglishCache = entity.NameEnglish;
                if ((nameEnglishCache != null)) {
                    objectWriter.WritePropertyName("name_english");
                    writer.WriteStringValue(nameEnglishCache);
                }
                // Roles is written with the same bracket-and-comma pattern as zendeskFields.
                string[] rolesCache = entity.Roles;
                if ((rolesCache != null)) {
                    objectWriter.WritePropertyName("roles");
                    writer.Write('[');
                    global::System.Collections.IEnumerator enumerator = rolesCache.GetEnumerator();
                    if (enumerator.MoveNext()) {
                        writer.WriteStringValue(((string)(enumerator.Current)));
                        while (enumerator.MoveNext()) {
                            writer.Write(',');
                            writer.WriteStringValue(((string)(enumerator.Current)));
                        }
                    }
                    writer.Write(']');
                }
                // ResponseMessage is written under the name "message", the same name ReadProperty
                // maps to case 4, so the value reads back into the same member.
                global::Solridex.Business.Contracts.ResponseMessageBase responseMessageCache = entity.ResponseMessage;
                if ((responseMessageCache != null)) {
                    objectWriter.WritePropertyName("message");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessageCache);
                }
                // Nullable integers are written only when they have a value, widened to long for
                // the writer's numeric call. For example, Code = 404 writes "code":404, and Code =
                // null writes nothing.
                int? codeCache = entity.Code;
                if ((codeCache.HasValue == true)) {
                    objectWriter.WritePropertyName("code");
                    writer.Write(((long)(codeCache.Value)));
                }
                string errorTypeCache = entity.ErrorType;
                if ((errorTypeCache != null)) {
                    objectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(errorTypeCache);
                }
                int? errorCodeCache = entity.ErrorCode;
                if ((errorCodeCache.HasValue == true)) {
                    objectWriter.WritePropertyName("error_code");
                    writer.Write(((long)(errorCodeCache.Value)));
                }
                // The nested error object goes through the same custom serializer that reads it.
                global::Solridex.Business.Contracts.ResponseErrorData errorCache = entity.Error;
                if ((errorCache != null)) {
                    objectWriter.WritePropertyName("error");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, errorCache);
                }
                string resultCache = entity.Result;
                if ((resultCache != null)) {
                    objectWriter.WritePropertyName("result");
                    writer.WriteStringValue(resultCache);
                }
            }
        }
        
        /// <summary>
        /// Backing store for Instance; it stays null until the first access.
        /// </summary>
        private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.CategoryData> _instance = null;
        
        /// <summary>
        /// Keys keep the underscores of the snake-case names written above. Lower-case
        /// "name_english" therefore finds NAME_ENGLISH and reaches case 2. The capacity of 10
        /// matches the entry count.
        /// </summary>
        private static readonly global::System.Collections.Generic.Dictionary<string, int> _propertyMap = new global::System.Collections.Generic.Dictionary<string, int>(10, global::System.StringComparer.OrdinalIgnoreCase) {
                {
                    "ID",
                    0},
                {
                    "NAME",
                    1},
                {
                    "NAME_ENGLISH",
                    2},
                {
                    "ROLES",
                    3},
                {
                    "MESSAGE",
                    4},
                {
                    "CODE",
                    5},
                {
                    "ERROR_TYPE",
                    6},
                {
                    "ERROR_CODE",
                    7},
                {
                    "ERROR",
                    8},
                {
                    "RESULT",
                    9}};
    }
}
