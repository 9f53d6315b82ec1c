namespace Solridex.Support.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Linq;
    using velneNex.Umbrella.Extensions;
    using Umbrella.Web.Serialization;
    using Umbrella.Web.Serialization.Json;
    
    #pragma warning disable 162 // unreachable code
    #pragma warning disable 168 // unused variable
    #pragma warning disable 219 // unused variable
    #pragma warning disable 414 // unused field
    
    /// <summary>
    /// Static type deserializer and serializer for instances of <see cref="Solridex.Business.Contracts.StoriesData"/>.
    /// </summary>
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_StoriesData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.StoriesData>
    {
        #region Constructors
        
        /// <summary>
        /// Initializes an instance of the <see cref="SolridexBusinessContracts_StoriesData_StaticJsonSerializer"/> object.
        /// </summary>
        public SolridexBusinessContracts_StoriesData_StaticJsonSerializer()
            : base(false)
        {
            //Nothing.
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the instance of the serializer.
        /// </summary>
        public static IStaticSerializer<Solridex.Business.Contracts.StoriesData> Instance { get { return _instance ?? (_instance = new SolridexBusinessContracts_StoriesData_StaticJsonSerializer()); } }

        #endregion
        #region Methods

        /// <summary>
        /// Reads a property of <paramref name="entity"/> from JSON.
        /// </summary>
        /// <param name="entity">The entity to deserialize.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="reader">The reader from which to read.</param>
        /// <param name="overChar">Contains the extra non-whitespace character that was read, if any, or <c>null</c>.</param>
        protected override void ReadProperty(Solridex.Business.Contracts.StoriesData entity, string propertyName, JsonReader reader, out Char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadReadingListIdValue(entity, reader, out overChar);
                    return;
                case 1:
                    ReadReadingListNameValue(entity, reader, out overChar);
                    return;
                case 2:
                    ReadStoriesValue(entity, reader, out overChar);
                    return;
                case 3:
                    ReadTotalValue(entity, reader, out overChar);
                    return;
                case 4:
                    ReadFilterValue(entity, reader, out overChar);
                    return;
                case 5:
                    ReadCategoriesValue(entity, reader, out overChar);
                    return;
                case 6:
                    ReadTagsValue(entity, reader, out overChar);
                    return;
                case 7:
                    ReadNextUrlValue(entity, reader, out overChar);
                    return;
                case 8:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                case 9:
                    ReadCodeValue(entity, reader, out overChar);
                    return;
                case 10:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                case 11:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                case 12:
                    ReadErrorValue(entity, reader, out overChar);
                    return;
                case 13:
                    ReadResultValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }

        private void ReadReadingListIdValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            int tmpValue = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ReadingListId = tmpValue;            
        }

        private void ReadReadingListNameValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            string tmpValue = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ReadingListName = tmpValue;            
        }

        private void ReadStoriesValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            
            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var tmpValues = new List<Solridex.Business.Contracts.StoryData>();
                var tmpValue = default(Solridex.Business.Contracts.StoryData);
                
                tmpValue = SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                tmpValues.Add(tmpValue);
                entity.Stories = tmpValues.ToArray();
            }
            else if (collectionType != JsonReaderExtension.CollectionType.Empty)
            {
                var tmpValues = new List<Solridex.Business.Contracts.StoryData>();
                var tmpValue = default(Solridex.Business.Contracts.StoryData);
                    
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    tmpValue = SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    tmpValues.Add(tmpValue);
                }
                
                entity.Stories = tmpValues.ToArray();
            }
            
        }

        private void ReadTotalValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            int tmpValue = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Total = tmpValue;            
        }

        private void ReadFilterValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            string tmpValue = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Filter = tmpValue;            
        }

        private void ReadCategoriesValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            
            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var tmpValues = new List<Solridex.Business.Contracts.CategoryData>();
                var tmpValue = default(Solridex.Business.Contracts.CategoryData);
                
                tmpValue = SolridexBusinessContracts_CategoryData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                tmpValues.Add(tmpValue);
                entity.Categories = tmpValues.ToArray();
            }
            else if (collectionType != JsonReaderExtension.CollectionType.Empty)
            {
                var tmpValues = new List<Solridex.Business.Contracts.CategoryData>();
                var tmpValue = default(Solridex.Business.Contracts.CategoryData);
                    
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    tmpValue = SolridexBusinessContracts_CategoryData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    tmpValues.Add(tmpValue);
                }
                
                entity.Categories = tmpValues.ToArray();
            }
            
        }

        private void ReadTagsValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            
            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var tmpValues = new List<Solridex.Business.Contracts.TagData>();
                var tmpValue = default(Solridex.Business.Contracts.TagData);
                
                tmpValue = SolridexBusinessContracts_TagData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                tmpValues.Add(tmpValue);
                entity.Tags = tmpValues.ToArray();
            }
            else if (collectionType != JsonReaderExtension.CollectionType.Empty)
            {
                var tmpValues = new List<Solridex.Business.Contracts.TagData>();
                var tmpValue = default(Solridex.Business.Contracts.TagData);
                    
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    tmpValue = SolridexBusinessContracts_TagData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    tmpValues.Add(tmpValue);
                }
                
                entity.Tags = tmpValues.ToArray();
            }
            
        }

        private void ReadNextUrlValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            string tmpValue = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.NextUrl = tmpValue;            
        }

        private void ReadResponseMessageValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            var tmpValue = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ResponseMessage = tmpValue;            
        }

        private void ReadCodeValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            int? tmpValue = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Code = tmpValue;            
        }

        private void ReadErrorTypeValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            string tmpValue = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ErrorType = tmpValue;            
        }

        private void ReadErrorCodeValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            int? tmpValue = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ErrorCode = tmpValue;            
        }

        private void ReadErrorValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            var tmpValue = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Error = tmpValue;            
        }

        private void ReadResultValue(Solridex.Business.Contracts.StoriesData entity, JsonReader reader, out Char? overChar)
        {
            string tmpValue = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Result = tmpValue;            
        }

        /// <summary>
        /// Writes an instance of <see cref="Solridex.Business.Contracts.StoriesData"/> to a JSON writer.
        /// </summary>
        /// <param name="writer">The writer to which the instance will be written.</param>
        /// <param name="entity">The instance to write.</param>
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.StoriesData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            
            using (var objectWriter = writer.OpenObject())
            {
                int? tmpValue;
                string tmpString;
                
                objectWriter.WritePropertyName("id");
                writer.Write(entity.ReadingListId);
                if ((tmpString = entity.ReadingListName) != null)
                {
                    objectWriter.WritePropertyName("name");
                    writer.WriteStringValue(tmpString);
                }
                Solridex.Business.Contracts.StoryData[] tmpValues;
                
                if ((tmpValues = entity.Stories) != null)
                {
                    objectWriter.WritePropertyName("stories");
                    writer.Write('[');
                    
                    var en = tmpValues.GetEnumerator();
                    
                    if (en.MoveNext())
                    {
                        var tmpItem = (Solridex.Business.Contracts.StoryData)en.Current;
                        
                        if (tmpItem == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Serialize(writer, tmpItem);
                        }
                        
                        while (en.MoveNext())
                        {
                            writer.Write(',');
                            
                            tmpItem = (Solridex.Business.Contracts.StoryData)en.Current;
                            
                            if (tmpItem == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Serialize(writer, tmpItem);
                            }
                        }
                    }
                    
                    writer.Write(']');
                }
                objectWriter.WritePropertyName("total");
                writer.Write(entity.Total);
                if ((tmpString = entity.Filter) != null)
                {
                    objectWriter.WritePropertyName("filter");
                    writer.WriteStringValue(tmpString);
                }
                Solridex.Business.Contracts.CategoryData[] tmpValues2;
                
                if ((tmpValues2 = entity.Categories) != null)
                {
                    objectWriter.WritePropertyName("categories");
                    writer.Write('[');
                    
                    var en = tmpValues2.GetEnumerator();
                    
                    if (en.MoveNext())
                    {
                        var tmpItem = (Solridex.Business.Contracts.CategoryData)en.Current;
                        
                        if (tmpItem == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_CategoryData_StaticJsonSerializer.Instance.Serialize(writer, tmpItem);
                        }
                        
                        while (en.MoveNext())
                        {
                            writer.Write(',');
                            
                            tmpItem = (Solridex.Business.Contracts.CategoryData)en.Current;
                            
                            if (tmpItem == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_CategoryData_StaticJsonSerializer.Instance.Serialize(writer, tmpItem);
                            }
                        }
                    }
                    
                    writer.Write(']');
                }
                Solridex.Business.Contracts.TagData[] tmpValues3;
                
                if ((tmpValues3 = entity.Tags) != null)
                {
                    objectWriter.WritePropertyName("tags");
                    writer.Write('[');
                    
                    var en = tmpValues3.GetEnumerator();
                    
                    if (en.MoveNext())
                    {
                        var tmpItem = (Solridex.Business.Contracts.TagData)en.Current;
                        
                        if (tmpItem == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_TagData_StaticJsonSerializer.Instance.Serialize(writer, tmpItem);
                        }
                        
                        while (en.MoveNext())
                        {
                            writer.Write(',');
                            
                            tmpItem = (Solridex.Business.Contracts.TagData)en.Current;
                            
                            if (tmpItem == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_TagData_StaticJsonSerializer.Instance.Serialize(writer, tmpItem);
                            }
                        }
                    }
                    
                    writer.Write(']');
                }
                if ((tmpString = entity.NextUrl) != null)
                {
                    objectWriter.WritePropertyName("nextUrl");
                    writer.WriteStringValue(tmpString);
                }
                Solridex.Business.Contracts.ResponseMessageBase tmpValue3;
                
                if ((tmpValue3 = entity.ResponseMessage) != null)
                {
                    objectWriter.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, tmpValue3);
                }
                if ((tmpValue = entity.Code).HasValue)
                {
                    objectWriter.WritePropertyName("code");
                    writer.Write(tmpValue.Value);
                }
                if ((tmpString = entity.ErrorType) != null)
                {
                    objectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(tmpString);
                }
                if ((tmpValue = entity.ErrorCode).HasValue)
                {
                    objectWriter.WritePropertyName("error_code");
                    writer.Write(tmpValue.Value);
                }
                Solridex.Business.Contracts.ResponseErrorData tmpValue6;
                
                if ((tmpValue6 = entity.Error) != null)
                {
                    objectWriter.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, tmpValue6);
                }
                if ((tmpString = entity.Result) != null)
                {
                    objectWriter.WritePropertyName("result");
                    writer.WriteStringValue(tmpString);
                }
            }
        }

        #endregion
        #region Fields

        private static IStaticSerializer<Solridex.Business.Contracts.StoriesData> _instance = null;
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(14, StringComparer.OrdinalIgnoreCase)
        {
            { "ID", 0 },
            { "NAME", 1 },
            { "STORIES", 2 },
            { "TOTAL", 3 },
            { "FILTER", 4 },
            { "CATEGORIES", 5 },
            { "TAGS", 6 },
            { "NEXTURL", 7 },
            { "MESSAGE", 8 },
            { "CODE", 9 },
            { "ERROR_TYPE", 10 },
            { "ERROR_CODE", 11 },
            { "ERROR", 12 },
            { "RESULT", 13 }
        };
        #endregion
    }
}
