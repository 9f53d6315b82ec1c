/*
 * Reads and writes YoutubeSearchResponseData as a JSON object with two members, "id" and "result".
 * ReadProperty maps each incoming name case-insensitively through _propertyMap and skips names it
 * does not know. The nested result is read and written by the YoutubeSearchResultData serializer's
 * shared Instance. SerializeCore writes id and then result, leaving out either when it is null.
 */
using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_YoutubeSearchResponseData_StaticJsonSerializer : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.YoutubeSearchResponseData>
    {
        public SolridexBusinessContracts_YoutubeSearchResponseData_StaticJsonSerializer() : base(false)
        {
            return;
        }

        /// <summary>
        /// Constructed on first access and cached in _instance. Without a lock, concurrent first
        /// calls may each build one, and the last assignment is kept.
        /// </summary>
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.YoutubeSearchResponseData> Instance
        {
            get
            {
                return _instance = _instance ?? new SolridexBusinessContracts_YoutubeSearchResponseData_StaticJsonSerializer();
            }
        }

        protected override void ReadProperty(Solridex.Business.Contracts.YoutubeSearchResponseData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // A name missing from the map gives -1, and its value is skipped. Because case is
            // ignored, "Id" and "ID" both give index 0.
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    {
                        this.ReadIdValue(entity, reader, out overChar);
                        return;
                    }
                case 1:
                    {
                        this.ReadResultValue(entity, reader, out overChar);
                        return;
                    }
                default:
                    {
                        reader.SkipItem(out overChar);
                        return;
                    }
            }
        }

        private void ReadIdValue(Solridex.Business.Contracts.YoutubeSearchResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        private void ReadResultValue(Solridex.Business.Contracts.YoutubeSearchResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            // The nested result is read, from its first non-whitespace character, by the
            // YoutubeSearchResultData serializer.
            entity.Result = SolridexBusinessContracts_YoutubeSearchResultData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            return;
        }

        /// <summary>
        /// A null entity is written as JSON null. If both members are null, the output is an object
        /// with no keys.
        /// </summary>
        protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.YoutubeSearchResponseData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (Umbrella.Web.Serialization.Json.JsonWriterExtensions.JsonObjectWriter ow = writer.OpenObject())
            {
                string v0 = entity.Id;
                if (v0 != null)
                {
                    ow.WritePropertyName("id");
                    writer.WriteStringValue(v0);
                }

                Solridex.Business.Contracts.YoutubeSearchResultData v1 = entity.Result;
                if (v1 != null)
                {
                    ow.WritePropertyName("result");
                    SolridexBusinessContracts_YoutubeSearchResultData_StaticJsonSerializer.Instance.Serialize(writer, v1);
                }
            }

            return;
        }

        static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.YoutubeSearchResponseData> _instance = null;

        /// <summary>
        /// The indexes must match the case labels in ReadProperty, and the capacity 2 equals the
        /// entry count.
        /// </summary>
        static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
{
    { "ID", 0 },

    { "RESULT", 1 }
};
    }
}
