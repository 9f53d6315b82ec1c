using System.CodeDom.Compiler;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_AddToArchiveResultsData_StaticJsonSerializer : StaticJsonSerializerBase<AddToArchiveResultsData>
    {
        private static IStaticSerializer<AddToArchiveResultsData> _instance = null;

        private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(2, System.StringComparer.OrdinalIgnoreCase)
        {
            { "SUCCESS", 0 },
            { "FAILED", 1 }
        };

        public static IStaticSerializer<AddToArchiveResultsData> Instance
        {
            get { return (_instance ?? (_instance = new SolridexBusinessContracts_AddToArchiveResultsData_StaticJsonSerializer())); }
        }

        public SolridexBusinessContracts_AddToArchiveResultsData_StaticJsonSerializer()
            : base(false)
        {

        }

        protected override void ReadProperty(AddToArchiveResultsData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadStoriesSuccessfullyAddedValue(entity, reader, out overChar);
                    return;

                case 1:
                    ReadFailedAdditionsValue(entity, reader, out overChar);
                    return;

                default:
                    reader.SkipItem(out overChar);
                    return;
            }

        }

        private void ReadStoriesSuccessfullyAddedValue(AddToArchiveResultsData entity, JsonReader reader, out char? overChar)
        {
            JsonReaderExtension.CollectionType ct = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);

            if (ct == JsonReaderExtension.CollectionType.SingleItem)
            {
                System.Collections.Generic.List<int> collection = new System.Collections.Generic.List<int> { };

                int item = 0;

                item = reader.ReadInteger((char)overChar, out overChar);
                collection.Add(item);

                entity.StoriesSuccessfullyAdded = collection.ToArray();
                return;
            }

            if (ct == JsonReaderExtension.CollectionType.Collection)
            {
                System.Collections.Generic.List<int> collection = new System.Collections.Generic.List<int> { };

                int item = 0;

                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    item = reader.ReadInteger(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    collection.Add(item);
                }

                entity.StoriesSuccessfullyAdded = collection.ToArray();
                return;
            }

        }

        private void ReadFailedAdditionsValue(AddToArchiveResultsData entity, JsonReader reader, out char? overChar)
        {
            entity.FailedAdditions = Solridex.Support.Serialization.SolridexBusinessContracts_FailedArchivedStoriesData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        protected override void SerializeCore(JsonWriter writer, AddToArchiveResultsData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (JsonWriterExtensions.JsonObjectWriter ow = writer.OpenObject())
            {
                if (entity.StoriesSuccessfullyAdded != null)
                {
                    ow.WritePropertyName("success");

                    writer.Write('[');

                    bool isFirst = true;

                    foreach (System.Int32 collectionElement in entity.StoriesSuccessfullyAdded)
                    {
                        if (!isFirst)
                            writer.Write(',');

                        writer.Write(collectionElement);
                        isFirst = false;
                    }

                    writer.Write(']');
                }

                if (entity.FailedAdditions != null)
                {
                    ow.WritePropertyName("failed");
                    Solridex.Support.Serialization.SolridexBusinessContracts_FailedArchivedStoriesData_StaticJsonSerializer.Instance.Serialize(writer, entity.FailedAdditions);
                }
            }
        }
    }
}
