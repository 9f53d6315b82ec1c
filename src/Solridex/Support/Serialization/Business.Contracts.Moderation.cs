namespace Solridex.Support.Serialization
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Runtime.CompilerServices;
    using velneNex.Umbrella;
    using velneNex.Umbrella.Extensions;
    using Umbrella.Web.Serialization.Json;
    using Solridex.Business.Contracts;

    /// <summary>
    /// Provides Json serialization for <see cref="Solridex.Business.Contracts.EditStoryErrorsData" />.
    /// </summary>
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.EditStoryErrorsData>
    {

        /// <summary>
        /// Gets the static serializer instance.
        /// </summary>
        /// <value>The static serializer instance.</value>
        public static IStaticSerializer<Solridex.Business.Contracts.EditStoryErrorsData> Instance
        {
            get
            {
                return _instance ?? (_instance = new SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer());
            }
        }
        private static IStaticSerializer<Solridex.Business.Contracts.EditStoryErrorsData> _instance = null;

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="Solridex.Support.Serialization.SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer" />
        /// class.
        /// </summary>
        public SolridexBusinessContracts_EditStoryErrorsData_StaticJsonSerializer() : 
                base(false)
        {
        }


        /// <summary>
        /// Reads the property.
        /// </summary>
        /// <param name="entity">The entity instance.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="reader">The reader instance.</param>
        /// <param name="overChar">The parameter that may hold the over read char.</param>
        protected override void ReadProperty(Solridex.Business.Contracts.EditStoryErrorsData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    this.ReadTermsValue(entity, reader, out overChar);
                    return;
                case 1:
                    this.ReadCategoryValue(entity, reader, out overChar);
                    return;
                case 2:
                    this.ReadLanguageValue(entity, reader, out overChar);
                    return;
                case 3:
                    this.ReadTitleValue(entity, reader, out overChar);
                    return;
                case 4:
                    this.ReadDescriptionValue(entity, reader, out overChar);
                    return;
                case 5:
                    this.ReadTextIdsValue(entity, reader, out overChar);
                    return;
                case 6:
                    this.ReadTextValue(entity, reader, out overChar);
                    return;
                case 7:
                    this.ReadYoutubeValue(entity, reader, out overChar);
                    return;
                case 8:
                    this.ReadPhotosValue(entity, reader, out overChar);
                    return;
                case 9:
                    this.ReadFlagValue(entity, reader, out overChar);
                    return;
                case 10:
                    this.ReadBlankValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }

        private void ReadTermsValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.Terms = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCategoryValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.Category = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadLanguageValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.Language = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadTitleValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.Title = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadDescriptionValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.Description = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadTextIdsValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.TextIds = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadTextValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.Text = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadYoutubeValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.Youtube = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadPhotosValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.Photos = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadFlagValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.Flag = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadBlankValue(Solridex.Business.Contracts.EditStoryErrorsData entity, JsonReader reader, out char? overChar)
        {
            entity.Blank = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }


        /// <summary>
        /// Serializers the core.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="entity">The entity.</param>
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.EditStoryErrorsData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var objectWriter = writer.OpenObject())
            {
                var terms = entity.Terms;
                if (terms != null)
                {
                    objectWriter.WritePropertyName("terms");
                    writer.WriteStringValue(terms);
                }

                var category = entity.Category;
                if (category != null)
                {
                    objectWriter.WritePropertyName("category1");
                    writer.WriteStringValue(category);
                }

                var language = entity.Language;
                if (language != null)
                {
                    objectWriter.WritePropertyName("language");
                    writer.WriteStringValue(language);
                }

                var title = entity.Title;
                if (title != null)
                {
                    objectWriter.WritePropertyName("title");
                    writer.WriteStringValue(title);
                }

                var description = entity.Description;
                if (description != null)
                {
                    objectWriter.WritePropertyName("description");
                    writer.WriteStringValue(description);
                }

                var textIds = entity.TextIds;
                if (textIds != null)
                {
                    objectWriter.WritePropertyName("textids");
                    writer.WriteStringValue(textIds);
                }

                var text = entity.Text;
                if (text != null)
                {
                    objectWriter.WritePropertyName("text");
                    writer.WriteStringValue(text);
                }

                var youtube = entity.Youtube;
                if (youtube != null)
                {
                    objectWriter.WritePropertyName("youtube");
                    writer.WriteStringValue(youtube);
                }

                var photos = entity.Photos;
                if (photos != null)
                {
                    objectWriter.WritePropertyName("photos");
                    writer.WriteStringValue(photos);
                }

                var flag = entity.Flag;
                if (flag != null)
                {
                    objectWriter.WritePropertyName("flag1");
                    writer.WriteStringValue(flag);
                }

                var blank = entity.Blank;
                if (blank != null)
                {
                    objectWriter.WritePropertyName("blank");
                    writer.WriteStringValue(blank);
                }
            }
        }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(11, StringComparer.OrdinalIgnoreCase)
        {
            { "TERMS", 0 },
            { "CATEGORY1", 1 },
            { "LANGUAGE", 2 },
            { "TITLE", 3 },
            { "DESCRIPTION", 4 },
            { "TEXTIDS", 5 },
            { "TEXT", 6 },
            { "YOUTUBE", 7 },
            { "PHOTOS", 8 },
            { "FLAG1", 9 },
            { "BLANK", 10 }
        };
    }
}
