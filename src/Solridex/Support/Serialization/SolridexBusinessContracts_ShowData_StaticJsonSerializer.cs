using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;
using velneNex.Umbrella.Extensions;
using System.Collections.Generic;
using System;
namespace Solridex.Support.Serialization
{
    [System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ShowData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.ShowData>
    {
        public SolridexBusinessContracts_ShowData_StaticJsonSerializer() : base(forMemberNames:false) { }
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ShowData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_ShowData_StaticJsonSerializer()); }
        }
        protected override void ReadProperty(global::Solridex.Business.Contracts.ShowData entity, string propertyName, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            switch(_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                {
                    ReadIsTitleVisibleValue(entity, reader, out overChar);
                    return;
                }
                case 1:
                {
                    ReadIsCategoriesVisibleValue(entity, reader, out overChar);
                    return;
                }
                case 2:
                {
                    ReadIsMoreVisibleValue(entity, reader, out overChar);
                    return;
                }
                case 3:
                {
                    ReadIsReadCountVisibleValue(entity, reader, out overChar);
                    return;
                }
                case 4:
                {
                    ReadIsVoteCountVisibleValue(entity, reader, out overChar);
                    return;
                }
                default:
                {
                    reader.SkipItem(out overChar);
                    return;
                }
            }
        }
        private void ReadIsTitleVisibleValue(global::Solridex.Business.Contracts.ShowData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.IsTitleVisible = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadIsCategoriesVisibleValue(global::Solridex.Business.Contracts.ShowData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.IsCategoriesVisible = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadIsMoreVisibleValue(global::Solridex.Business.Contracts.ShowData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.IsMoreVisible = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadIsReadCountVisibleValue(global::Solridex.Business.Contracts.ShowData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.IsReadCountVisible = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadIsVoteCountVisibleValue(global::Solridex.Business.Contracts.ShowData entity, global::Umbrella.Web.Serialization.Json.JsonReader reader, out Nullable<char> overChar)
        {
            entity.IsVoteCountVisible = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        protected override void SerializeCore(global::Umbrella.Web.Serialization.Json.JsonWriter writer, global::Solridex.Business.Contracts.ShowData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            using (var jsonWriterExtension = writer.OpenObject())
            {
                var toSerialize6 = entity.IsTitleVisible;
                jsonWriterExtension.WritePropertyName("title");
                writer.Write(toSerialize6);
                var toSerialize7 = entity.IsCategoriesVisible;
                jsonWriterExtension.WritePropertyName("categories");
                writer.Write(toSerialize7);
                var toSerialize8 = entity.IsMoreVisible;
                jsonWriterExtension.WritePropertyName("more");
                writer.Write(toSerialize8);
                var toSerialize9 = entity.IsReadCountVisible;
                jsonWriterExtension.WritePropertyName("readCount");
                writer.Write(toSerialize9);
                var toSerialize10 = entity.IsVoteCountVisible;
                jsonWriterExtension.WritePropertyName("voteCount");
                writer.Write(toSerialize10);
            }
        }
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(5, StringComparer.OrdinalIgnoreCase)
        {
            { "TITLE", 0 },
            { "CATEGORIES", 1 },
            { "MORE", 2 },
            { "READCOUNT", 3 },
            { "VOTECOUNT", 4 },
        };
        private static Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ShowData> _instance = null;
    }
}
