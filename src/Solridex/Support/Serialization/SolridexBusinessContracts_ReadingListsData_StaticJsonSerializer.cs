namespace Solridex.Support.Serialization
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using Windows.UI.Xaml;
    using velneNex.Umbrella;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Presentation;
    using velneNex.Umbrella.Presentation.Media;
    using velneNex.Umbrella.Services;
    using velneNex.Umbrella.Services.Contract;
    using velneNex.Umbrella.Views;
    using Umbrella.Web.Serialization.Json;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ReadingListsData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.ReadingListsData>
    {
        public SolridexBusinessContracts_ReadingListsData_StaticJsonSerializer()
            : base(false)
        {
        }

        private static IStaticSerializer<global::Solridex.Business.Contracts.ReadingListsData> _instance = null;

        public static IStaticSerializer<global::Solridex.Business.Contracts.ReadingListsData> Instance
        {
            get
            {
                return _instance ??
                       (_instance =
                        new global::Solridex.Support.Serialization.SolridexBusinessContracts_ReadingListsData_StaticJsonSerializer());
            }
        }

        protected override void ReadProperty(global::Solridex.Business.Contracts.ReadingListsData entity, string propertyName,
            JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadListsValue(entity, reader, out overChar);
                    break;
                case 1:
                    ReadTotalValue(entity, reader, out overChar);
                    break;
                case 2:
                    ReadNextUrlValue(entity, reader, out overChar);
                    break;
                case 3:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    break;
                case 4:
                    ReadCodeValue(entity, reader, out overChar);
                    break;
                case 5:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    break;
                case 6:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    break;
                case 7:
                    ReadErrorValue(entity, reader, out overChar);
                    break;
                case 8:
                    ReadResultValue(entity, reader, out overChar);
                    break;
                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        private void ReadListsValue(global::Solridex.Business.Contracts.ReadingListsData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            var collectionType = reader.OpenCollection(currentChar, out overChar);

            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var item = new List<global::Solridex.Business.Contracts.ReadingListData>();
                global::Solridex.Business.Contracts.ReadingListData element = null;

                element = SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Deserialize(
                    reader, overChar.Value, out overChar);

                item.Add(element);
                entity.Lists = item.ToArray();
            }
            else if(collectionType == JsonReaderExtension.CollectionType.Collection)
            {
                var item = new List<global::Solridex.Business.Contracts.ReadingListData>();
                global::Solridex.Business.Contracts.ReadingListData element = null;

                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    element = SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Deserialize(
                                reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);

                    item.Add(element);
                }

                entity.Lists = item.ToArray();
            }         
        }

        private void ReadTotalValue(global::Solridex.Business.Contracts.ReadingListsData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Total = reader.ReadInteger(currentChar, out overChar);
        }

        private void ReadNextUrlValue(global::Solridex.Business.Contracts.ReadingListsData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.NextUrl = reader.ReadString(currentChar, out overChar);
        }

        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.ReadingListsData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(
                reader, currentChar, out overChar);
        }

        private void ReadCodeValue(global::Solridex.Business.Contracts.ReadingListsData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Code = reader.ReadNullableInteger(currentChar, out overChar);
        }

        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.ReadingListsData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.ErrorType = reader.ReadString(currentChar, out overChar);
        }

        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.ReadingListsData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.ErrorCode = reader.ReadNullableInteger(currentChar, out overChar);
        }

        private void ReadErrorValue(global::Solridex.Business.Contracts.ReadingListsData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader,
                currentChar, out overChar);
        }

        private void ReadResultValue(global::Solridex.Business.Contracts.ReadingListsData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Result = reader.ReadString(currentChar, out overChar);
        }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(9, StringComparer.OrdinalIgnoreCase)
                                                                       {
                                                                           {"LISTS", 0}, 
                                                                           {"TOTAL", 1}, 
                                                                           {"NEXTURL", 2}, 
                                                                           {"MESSAGE", 3}, 
                                                                           {"CODE", 4}, 
                                                                           {"ERROR_TYPE", 5}, 
                                                                           {"ERROR_CODE", 6}, 
                                                                           {"ERROR", 7}, 
                                                                           {"RESULT", 8},                                                                                                                                 
                                                                       };

        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.ReadingListsData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var entityWriter = writer.OpenObject())
            {
                var item0 = entity.Lists;
                if (item0 != null)
                {
                    entityWriter.WritePropertyName("lists");
                    writer.Write('[');

                    var itemsEnum = ((IList) item0).GetEnumerator();

                    if (itemsEnum.MoveNext())
                    {
                        var itemEntity = (global::Solridex.Business.Contracts.ReadingListData) itemsEnum.Current;
                        if (itemEntity == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Serialize(
                                writer, itemEntity);
                        }

                        while (itemsEnum.MoveNext())
                        {
                            writer.Write(',');

                            itemEntity = (global::Solridex.Business.Contracts.ReadingListData) itemsEnum.Current;
                            if (itemEntity == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Serialize(
                                    writer, itemEntity);
                            }
                        }
                    }

                    writer.Write(']');
                }

                entityWriter.WritePropertyName("total");
                writer.Write((long)entity.Total);

                var item2 = entity.NextUrl;
                if (item2 != null)
                {
                    entityWriter.WritePropertyName("nextUrl");
                    writer.WriteStringValue(item2);
                }

                var item3 = entity.ResponseMessage;
                if (item3 != null)
                {
                    entityWriter.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer,
                        item3);
                }

                var item4 = entity.Code;
                if (item4.HasValue)
                {
                    entityWriter.WritePropertyName("code");
                    writer.Write((long)item4.Value);
                }

                var item5 = entity.ErrorType;
                if (item5 != null)
                {
                    entityWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(item5);
                }

                var item6 = entity.ErrorCode;
                if (item6.HasValue)
                {
                    entityWriter.WritePropertyName("error_code");
                    writer.Write((long)item6.Value);
                }

                var item7 = entity.Error;
                if (item7 != null)
                {
                    entityWriter.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, item7);
                }

                var item8 = entity.Result;
                if (item8 != null)
                {
                    entityWriter.WritePropertyName("result");
                    writer.WriteStringValue(item8);
                }
            }
        }
    }
}
