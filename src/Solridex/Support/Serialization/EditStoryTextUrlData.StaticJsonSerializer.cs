using System.CodeDom.Compiler;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_EditStoryTextUrlData_StaticJsonSerializer : StaticJsonSerializerBase<EditStoryTextUrlData>
    {
        private static IStaticSerializer<EditStoryTextUrlData> _instance = null;

        private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(2, System.StringComparer.OrdinalIgnoreCase)
        {
            { "TEXT", 0 },
            { "REFRESH_TOKEN", 1 }
        };

        public static IStaticSerializer<EditStoryTextUrlData> Instance
        {
            get { return (_instance ?? (_instance = new SolridexBusinessContracts_EditStoryTextUrlData_StaticJsonSerializer())); }
        }

        public SolridexBusinessContracts_EditStoryTextUrlData_StaticJsonSerializer()
            : base(false)
        {

        }

        protected override void ReadProperty(EditStoryTextUrlData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadTextValue(entity, reader, out overChar);
                    return;

                case 1:
                    ReadRefreshTokenValue(entity, reader, out overChar);
                    return;

                default:
                    reader.SkipItem(out overChar);
                    return;
            }

        }

        private void ReadTextValue(EditStoryTextUrlData entity, JsonReader reader, out char? overChar)
        {
            entity.Text = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadRefreshTokenValue(EditStoryTextUrlData entity, JsonReader reader, out char? overChar)
        {
            entity.RefreshToken = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        protected override void SerializeCore(JsonWriter writer, EditStoryTextUrlData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (JsonWriterExtensions.JsonObjectWriter ow = writer.OpenObject())
            {
                if (entity.Text != null)
                {
                    ow.WritePropertyName("text");
                    writer.WriteStringValue(entity.Text);
                }

                if (entity.RefreshToken != null)
                {
                    ow.WritePropertyName("refresh_token");
                    writer.WriteStringValue(entity.RefreshToken);
                }
            }
        }
    }
}
