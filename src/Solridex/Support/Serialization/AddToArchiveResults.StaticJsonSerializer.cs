using System.CodeDom.Compiler;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_FailedStoriesData_StaticJsonSerializer : StaticJsonSerializerBase<FailedStoriesData>
    {
        private static IStaticSerializer<FailedStoriesData> _instance = null;

        private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(3, System.StringComparer.OrdinalIgnoreCase)
        {
            { "NOTFOUND", 0 },
            { "INARCHIVE", 1 },
            { "NOTADDED", 2 }
        };

        public static IStaticSerializer<FailedStoriesData> Instance
        {
            get { return (_instance ?? (_instance = new SolridexBusinessContracts_FailedStoriesData_StaticJsonSerializer())); }
        }

        public SolridexBusinessContracts_FailedStoriesData_StaticJsonSerializer()
            : base(false)
        {

        }

        protected override void ReadProperty(FailedStoriesData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadNotFoundValue(entity, reader, out overChar);
                    return;

                case 1:
                    ReadInArchiveValue(entity, reader, out overChar);
                    return;

                case 2:
                    ReadNotAddedValue(entity, reader, out overChar);
                    return;

                default:
                    reader.SkipItem(out overChar);
                    return;
            }

        }

        private void ReadNotFoundValue(FailedStoriesData entity, JsonReader reader, out char? overChar)
        {
            JsonReaderExtension.CollectionType ct = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);

            if (ct == JsonReaderExtension.CollectionType.SingleItem)
            {
                System.Collections.Generic.List<int> collection = new System.Collections.Generic.List<int> { };

                int item = 0;

                item = reader.ReadInteger((char)overChar, out overChar);
                collection.Add(item);

                entity.NotFound = collection.ToArray();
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

                entity.NotFound = collection.ToArray();
                return;
            }

        }

        private void ReadInArchiveValue(FailedStoriesData entity, JsonReader reader, out char? overChar)
        {
            JsonReaderExtension.CollectionType ct = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);

            if (ct == JsonReaderExtension.CollectionType.SingleItem)
            {
                System.Collections.Generic.List<int> collection = new System.Collections.Generic.List<int> { };

                int item = 0;

                item = reader.ReadInteger((char)overChar, out overChar);
                collection.Add(item);

                entity.InArchive = collection.ToArray();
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

                entity.InArchive = collection.ToArray();
                return;
            }

        }

        private void ReadNotAddedValue(FailedStoriesData entity, JsonReader reader, out char? overChar)
        {
            JsonReaderExtension.CollectionType ct = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);

            if (ct == JsonReaderExtension.CollectionType.SingleItem)
            {
                System.Collections.Generic.List<int> collection = new System.Collections.Generic.List<int> { };

                int item = 0;

                item = reader.ReadInteger((char)overChar, out overChar);
                collection.Add(item);

                entity.NotAdded = collection.ToArray();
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

                entity.NotAdded = collection.ToArray();
                return;
            }

        }

        protected override void SerializeCore(JsonWriter writer, FailedStoriesData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (JsonWriterExtensions.JsonObjectWriter ow = writer.OpenObject())
            {
                if (entity.NotFound != null)
                {
                    ow.WritePropertyName("notFound");

                    writer.Write('[');

                    bool isFirst = true;

                    foreach (System.Int32 collectionElement in entity.NotFound)
                    {
                        if (!isFirst)
                            writer.Write(',');

                        writer.Write(collectionElement);
                        isFirst = false;
                    }

                    writer.Write(']');
                }

                if (entity.InArchive != null)
                {
                    ow.WritePropertyName("inArchive");

                    writer.Write('[');

                    bool isFirst = true;

                    foreach (System.Int32 collectionElement in entity.InArchive)
                    {
                        if (!isFirst)
                            writer.Write(',');

                        writer.Write(collectionElement);
                        isFirst = false;
                    }

                    writer.Write(']');
                }

                if (entity.NotAdded != null)
                {
                    ow.WritePropertyName("notAdded");

                    writer.Write('[');

                    bool isFirst = true;

                    foreach (System.Int32 collectionElement in entity.NotAdded)
                    {
                        if (!isFirst)
                            writer.Write(',');

                        writer.Write(collectionElement);
                        isFirst = false;
                    }

                    writer.Write(']');
                }
            }
        }
    }
}
