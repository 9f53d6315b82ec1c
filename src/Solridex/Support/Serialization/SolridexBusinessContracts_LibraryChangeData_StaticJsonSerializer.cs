using System;
using System.Collections.Generic;
using System.Globalization;
using System.CodeDom.Compiler;

using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    [GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_LibraryChangeData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.LibraryChangeData>
    {
        public SolridexBusinessContracts_LibraryChangeData_StaticJsonSerializer() : base(false) { }

        public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.LibraryChangeData> Instance => _instance ??= new SolridexBusinessContracts_LibraryChangeData_StaticJsonSerializer();

        protected override void ReadProperty(
            Solridex.Business.Contracts.LibraryChangeData entity,
            string propertyName,
            JsonReader reader,
            out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0: // "ID"
                    ReadIdValue(entity, reader, out overChar);
                    return;
                case 1: // "PARTS"
                    ReadPartsValue(entity, reader, out overChar);
                    return;
                case 2: // "OP"
                    ReadOperationValue(entity, reader, out overChar);
                    return;
                case 3: // "POSITION"
                    ReadPositionValue(entity, reader, out overChar);
                    return;
                case 4: // "DATEADDED"
                    ReadDateAddedValue(entity, reader, out overChar);
                    return;
                case 5: // "WRITER"
                    ReadWriterNameValue(entity, reader, out overChar);
                    return;
                case 6: // "TITLE"
                    ReadTitleValue(entity, reader, out overChar);
                    return;
                case 7: // "COVER_URL"
                    ReadCoverUrlValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }

        private void ReadIdValue(
            Solridex.Business.Contracts.LibraryChangeData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadPartsValue(
            Solridex.Business.Contracts.LibraryChangeData entity,
            JsonReader reader,
            out char? overChar)
        {
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var list = new List<Solridex.Business.Contracts.LibraryChangePartData>();
                Solridex.Business.Contracts.LibraryChangePartData typedValue = null;
                typedValue = SolridexBusinessContracts_LibraryChangePartData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                list.Add(typedValue);
                entity.Parts = list.ToArray();
            }
            else if (collectionType == JsonReaderExtension.CollectionType.Collection)
            {
                var list = new List<Solridex.Business.Contracts.LibraryChangePartData>();
                Solridex.Business.Contracts.LibraryChangePartData typedValue = null;
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    typedValue = SolridexBusinessContracts_LibraryChangePartData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    list.Add(typedValue);
                }
                entity.Parts = list.ToArray();
            }
        }

        private void ReadOperationValue(
            Solridex.Business.Contracts.LibraryChangeData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Operation = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadPositionValue(
            Solridex.Business.Contracts.LibraryChangeData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Position = reader.ReadDouble(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadDateAddedValue(
            Solridex.Business.Contracts.LibraryChangeData entity,
            JsonReader reader,
            out char? overChar)
        {
            var tempValue = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (!string.IsNullOrWhiteSpace(tempValue))
            {
                entity.DateAdded = DateTimeOffset.Parse(tempValue, CultureInfo.InvariantCulture);
            }
        }

        private void ReadWriterNameValue(
            Solridex.Business.Contracts.LibraryChangeData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.WriterName = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadTitleValue(
            Solridex.Business.Contracts.LibraryChangeData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Title = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCoverUrlValue(
            Solridex.Business.Contracts.LibraryChangeData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.CoverUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        protected override void SerializeCore(
            JsonWriter writer,
            Solridex.Business.Contracts.LibraryChangeData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var objectWriter = writer.OpenObject())
            {
                var id = entity.Id;
                if (id != null)
                {
                    objectWriter.WritePropertyName("id");
                    writer.WriteStringValue(id);
                }

                var parts = entity.Parts;
                if (parts != null)
                {
                    objectWriter.WritePropertyName("parts");
                    writer.Write('[');
                    var en0 = parts.GetEnumerator();
                    if (en0.MoveNext())
                    {
                        var item0 = en0.Current;
                        if (item0 == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_LibraryChangePartData_StaticJsonSerializer.Instance.Serialize(writer, item0);
                        }
                        while (en0.MoveNext())
                        {
                            writer.Write(',');
                            var item1 = en0.Current;
                            if (item1 == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_LibraryChangePartData_StaticJsonSerializer.Instance.Serialize(writer, item1);
                            }
                        }
                    }
                    writer.Write(']');
                }

                var operation = entity.Operation;
                if (operation != null)
                {
                    objectWriter.WritePropertyName("op");
                    writer.WriteStringValue(operation);
                }

                objectWriter.WritePropertyName("position");
                writer.Write((double)entity.Position);

                var dateAdded = entity.DateAdded;
                if (dateAdded != null)
                {
                    var dateAddedValue = dateAdded.Value.ToString(CultureInfo.InvariantCulture);
                    if (dateAddedValue != null)
                    {
                        objectWriter.WritePropertyName("dateAdded");
                        writer.WriteStringValue(dateAddedValue);
                    }
                }

                var writerName = entity.WriterName;
                if (writerName != null)
                {
                    objectWriter.WritePropertyName("writer");
                    writer.WriteStringValue(writerName);
                }

                var title = entity.Title;
                if (title != null)
                {
                    objectWriter.WritePropertyName("title");
                    writer.WriteStringValue(title);
                }

                var coverUrl = entity.CoverUrl;
                if (coverUrl != null)
                {
                    objectWriter.WritePropertyName("cover_url");
                    writer.WriteStringValue(coverUrl);
                }
            }
        }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(8, StringComparer.OrdinalIgnoreCase) {
            { "ID", 0 },
            { "PARTS", 1 },
            { "OP", 2 },
            { "POSITION", 3 },
            { "DATEADDED", 4 },
            { "WRITER", 5 },
            { "TITLE", 6 },
            { "COVER_URL", 7 }
        };

        private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.LibraryChangeData> _instance = null;
    }
}
