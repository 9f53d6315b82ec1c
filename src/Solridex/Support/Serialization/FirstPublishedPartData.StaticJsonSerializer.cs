using System.CodeDom.Compiler;
using System.Globalization;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_FirstPublishedPartData_StaticJsonSerializer : StaticJsonSerializerBase<FirstPublishedPartData>
    {
        private static IStaticSerializer<FirstPublishedPartData> _instance = null;

        private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(2, System.StringComparer.OrdinalIgnoreCase)
        {
            { "ID", 0 },
            { "CREATEDATE", 1 }
        };

        public static IStaticSerializer<FirstPublishedPartData> Instance
        {
            get { return (_instance ?? (_instance = new SolridexBusinessContracts_FirstPublishedPartData_StaticJsonSerializer())); }
        }

        public SolridexBusinessContracts_FirstPublishedPartData_StaticJsonSerializer()
            : base(false)
        {

        }

        protected override void ReadProperty(FirstPublishedPartData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadIdValue(entity, reader, out overChar);
                    return;

                case 1:
                    ReadCreateDateValue(entity, reader, out overChar);
                    return;

                default:
                    reader.SkipItem(out overChar);
                    return;
            }

        }

        private void ReadIdValue(FirstPublishedPartData entity, JsonReader reader, out char? overChar)
        {
            entity.Id = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCreateDateValue(FirstPublishedPartData entity, JsonReader reader, out char? overChar)
        {
            string data = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);

            if (!string.IsNullOrWhiteSpace(data))
                entity.CreateDate = System.DateTimeOffset.Parse(data, CultureInfo.InvariantCulture);
        }

        protected override void SerializeCore(JsonWriter writer, FirstPublishedPartData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (JsonWriterExtensions.JsonObjectWriter ow = writer.OpenObject())
            {
                ow.WritePropertyName("id");
                writer.Write(entity.Id);

                if (entity.CreateDate.HasValue)
                {
                    string formatted = entity.CreateDate.Value.ToString(CultureInfo.InvariantCulture);

                    if (formatted != null)
                    {
                        ow.WritePropertyName("createDate");
                        writer.WriteStringValue(formatted);
                    }
                }
            }
        }
    }
}
