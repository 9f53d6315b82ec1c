namespace Solridex.Support.Serialization
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Diagnostics.Contracts;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using velneNex.Umbrella;
    using velneNex.Umbrella.Extensions;
    using Umbrella.Web.Serialization.Json;
    using Solridex.Business.Contracts;

    /// <summary>
    /// Provides Json serialization for <see cref="Solridex.Business.Contracts.ModuleItemsData" />.
    /// </summary>
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ModuleItemsData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.ModuleItemsData>
    {

        /// <summary>
        /// Gets the static serializer instance.
        /// </summary>
        /// <value>The static serializer instance.</value>
        public static IStaticSerializer<Solridex.Business.Contracts.ModuleItemsData> Instance
        {
            get
            {
                return _instance ?? (_instance = new SolridexBusinessContracts_ModuleItemsData_StaticJsonSerializer());
            }
        }
        private static IStaticSerializer<Solridex.Business.Contracts.ModuleItemsData> _instance = null;

        /// <summary>
        /// Initializes a new instance of the <see
        /// cref="Solridex.Support.Serialization.SolridexBusinessContracts_ModuleItemsData_StaticJsonSerializer" />
        /// class.
        /// </summary>
        public SolridexBusinessContracts_ModuleItemsData_StaticJsonSerializer() : 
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
        protected override void ReadProperty(Solridex.Business.Contracts.ModuleItemsData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    this.ReadStoriesValue(entity, reader, out overChar);
                    return;
                case 1:
                    this.ReadReadingListsValue(entity, reader, out overChar);
                    return;
                case 2:
                    this.ReadUsersValue(entity, reader, out overChar);
                    return;
                case 3:
                    this.ReadNextUrlValue(entity, reader, out overChar);
                    return;
                case 4:
                    this.ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                case 5:
                    this.ReadCodeValue(entity, reader, out overChar);
                    return;
                case 6:
                    this.ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                case 7:
                    this.ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                case 8:
                    this.ReadErrorValue(entity, reader, out overChar);
                    return;
                case 9:
                    this.ReadResultValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }

        private void ReadStoriesValue(Solridex.Business.Contracts.ModuleItemsData entity, JsonReader reader, out char? overChar)
        {
            var type = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (type == JsonReaderExtension.CollectionType.SingleItem)
            {
                var items = new List<Solridex.Business.Contracts.StoryData>();
                Solridex.Business.Contracts.StoryData item = null;

                item = SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);

                items.Add(item);
                entity.Stories = items.ToArray();
            }
            else if (type == JsonReaderExtension.CollectionType.Collection)
            {
                var items = new List<Solridex.Business.Contracts.StoryData>();
                Solridex.Business.Contracts.StoryData item = null;

                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    item = SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    items.Add(item);
                }
                entity.Stories = items.ToArray();
            }
        }

        private void ReadReadingListsValue(Solridex.Business.Contracts.ModuleItemsData entity, JsonReader reader, out char? overChar)
        {
            var type = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (type == JsonReaderExtension.CollectionType.SingleItem)
            {
                var items = new List<Solridex.Business.Contracts.ReadingListData>();
                Solridex.Business.Contracts.ReadingListData item = null;

                item = SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);

                items.Add(item);
                entity.ReadingLists = items.ToArray();
            }
            else if (type == JsonReaderExtension.CollectionType.Collection)
            {
                var items = new List<Solridex.Business.Contracts.ReadingListData>();
                Solridex.Business.Contracts.ReadingListData item = null;

                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    item = SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    items.Add(item);
                }
                entity.ReadingLists = items.ToArray();
            }
        }

        private void ReadUsersValue(Solridex.Business.Contracts.ModuleItemsData entity, JsonReader reader, out char? overChar)
        {
            var type = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            if (type == JsonReaderExtension.CollectionType.SingleItem)
            {
                var items = new List<Solridex.Business.Contracts.UserData>();
                Solridex.Business.Contracts.UserData item = null;

                item = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);

                items.Add(item);
                entity.Users = items.ToArray();
            }
            else if (type == JsonReaderExtension.CollectionType.Collection)
            {
                var items = new List<Solridex.Business.Contracts.UserData>();
                Solridex.Business.Contracts.UserData item = null;

                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    item = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    items.Add(item);
                }
                entity.Users = items.ToArray();
            }
        }

        private void ReadNextUrlValue(Solridex.Business.Contracts.ModuleItemsData entity, JsonReader reader, out char? overChar)
        {
            entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResponseMessageValue(Solridex.Business.Contracts.ModuleItemsData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCodeValue(Solridex.Business.Contracts.ModuleItemsData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorTypeValue(Solridex.Business.Contracts.ModuleItemsData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorCodeValue(Solridex.Business.Contracts.ModuleItemsData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorValue(Solridex.Business.Contracts.ModuleItemsData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResultValue(Solridex.Business.Contracts.ModuleItemsData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }


        /// <summary>
        /// Serializers the core.
        /// </summary>
        /// <param name="writer">The writer.</param>
        /// <param name="entity">The entity.</param>
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.ModuleItemsData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var objectWriter = writer.OpenObject())
            {
                var stories = entity.Stories;
                if (stories != null)
                {
                    objectWriter.WritePropertyName("stories");
                    writer.Write('[');
                    var isFirstOfCollectionForStories = true;
                    foreach (var collectionItemForStories in stories)
                    {
                        if (isFirstOfCollectionForStories)
                        {
                            if (collectionItemForStories == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Serialize(writer, collectionItemForStories);
                            }
                            isFirstOfCollectionForStories = false;
                        }
                        else
                        {
                            writer.Write(',');
                            if (collectionItemForStories == null)
                            {
                                writer.WriteNullValue();
                                continue;
                            }
                            else
                            {
                                SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Serialize(writer, collectionItemForStories);
                            }
                        }
                    }
                    writer.Write(']');
                }

                var readingLists = entity.ReadingLists;
                if (readingLists != null)
                {
                    objectWriter.WritePropertyName("lists");
                    writer.Write('[');
                    var isFirstOfCollectionForReadingLists = true;
                    foreach (var collectionItemForReadingLists in readingLists)
                    {
                        if (isFirstOfCollectionForReadingLists)
                        {
                            if (collectionItemForReadingLists == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Serialize(writer, collectionItemForReadingLists);
                            }
                            isFirstOfCollectionForReadingLists = false;
                        }
                        else
                        {
                            writer.Write(',');
                            if (collectionItemForReadingLists == null)
                            {
                                writer.WriteNullValue();
                                continue;
                            }
                            else
                            {
                                SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Serialize(writer, collectionItemForReadingLists);
                            }
                        }
                    }
                    writer.Write(']');
                }

                var users = entity.Users;
                if (users != null)
                {
                    objectWriter.WritePropertyName("users");
                    writer.Write('[');
                    var isFirstOfCollectionForUsers = true;
                    foreach (var collectionItemForUsers in users)
                    {
                        if (isFirstOfCollectionForUsers)
                        {
                            if (collectionItemForUsers == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, collectionItemForUsers);
                            }
                            isFirstOfCollectionForUsers = false;
                        }
                        else
                        {
                            writer.Write(',');
                            if (collectionItemForUsers == null)
                            {
                                writer.WriteNullValue();
                                continue;
                            }
                            else
                            {
                                SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, collectionItemForUsers);
                            }
                        }
                    }
                    writer.Write(']');
                }

                var nextUrl = entity.NextUrl;
                if (nextUrl != null)
                {
                    objectWriter.WritePropertyName("nextUrl");
                    writer.WriteStringValue(nextUrl);
                }

                var responseMessage = entity.ResponseMessage;
                if (responseMessage != null)
                {
                    objectWriter.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessage);
                }

                var code = entity.Code;
                if (code != null)
                {
                    objectWriter.WritePropertyName("code");
                    writer.Write(code.Value);
                }

                var errorType = entity.ErrorType;
                if (errorType != null)
                {
                    objectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(errorType);
                }

                var errorCode = entity.ErrorCode;
                if (errorCode != null)
                {
                    objectWriter.WritePropertyName("error_code");
                    writer.Write(errorCode.Value);
                }

                var error = entity.Error;
                if (error != null)
                {
                    objectWriter.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, error);
                }

                var result = entity.Result;
                if (result != null)
                {
                    objectWriter.WritePropertyName("result");
                    writer.WriteStringValue(result);
                }
            }
        }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(10, StringComparer.OrdinalIgnoreCase)
        {
            { "STORIES", 0 },
            { "LISTS", 1 },
            { "USERS", 2 },
            { "NEXTURL", 3 },
            { "MESSAGE", 4 },
            { "CODE", 5 },
            { "ERROR_TYPE", 6 },
            { "ERROR_CODE", 7 },
            { "ERROR", 8 },
            { "RESULT", 9 }
        };
    }
}
