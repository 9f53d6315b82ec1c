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
    public sealed class SolridexBusinessContracts_LibraryChangePartData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.LibraryChangePartData>
    {
        public SolridexBusinessContracts_LibraryChangePartData_StaticJsonSerializer() : base(false) { }

        public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.LibraryChangePartData> Instance => _instance ??= new SolridexBusinessContracts_LibraryChangePartData_StaticJsonSerializer();

        protected override void ReadProperty(
            Solridex.Business.Contracts.LibraryChangePartData entity,
            string propertyName,
            JsonReader reader,
            out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0: // "ID"
                    ReadPartIdValue(entity, reader, out overChar);
                    return;
                case 1: // "OP"
                    ReadOperationValue(entity, reader, out overChar);
                    return;
                case 2: // "POSITION"
                    ReadPositionValue(entity, reader, out overChar);
                    return;
                case 3: // "DATEADDED"
                    ReadDateAddedValue(entity, reader, out overChar);
                    return;
                case 4: // "WRITER"
                    ReadWriterNameValue(entity, reader, out overChar);
                    return;
                case 5: // "TITLE"
                    ReadTitleValue(entity, reader, out overChar);
                    return;
                case 6: // "COVER_URL"
                    ReadCoverUrlValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }

        private void ReadPartIdValue(
            Solridex.Business.Contracts.LibraryChangePartData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.PartId = (int)reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadOperationValue(
            Solridex.Business.Contracts.LibraryChangePartData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Operation = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadPositionValue(
            Solridex.Business.Contracts.LibraryChangePartData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Position = reader.ReadDouble(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadDateAddedValue(
            Solridex.Business.Contracts.LibraryChangePartData entity,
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
            Solridex.Business.Contracts.LibraryChangePartData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.WriterName = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadTitleValue(
            Solridex.Business.Contracts.LibraryChangePartData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.Title = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCoverUrlValue(
            Solridex.Business.Contracts.LibraryChangePartData entity,
            JsonReader reader,
            out char? overChar)
        {
            entity.CoverUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        protected override void SerializeCore(
            JsonWriter writer,
            Solridex.Business.Contracts.LibraryChangePartData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var objectWriter = writer.OpenObject())
            {
                objectWriter.WritePropertyName("id");
                writer.Write((int)entity.PartId);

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

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(7, StringComparer.OrdinalIgnoreCase) {
            { "ID", 0 },
            { "OP", 1 },
            { "POSITION", 2 },
            { "DATEADDED", 3 },
            { "WRITER", 4 },
            { "TITLE", 5 },
            { "COVER_URL", 6 }
        };

        private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.LibraryChangePartData> _instance = null;
    }
}
