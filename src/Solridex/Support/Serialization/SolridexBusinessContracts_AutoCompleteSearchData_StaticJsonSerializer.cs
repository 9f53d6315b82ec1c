namespace Solridex.Support.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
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
    public sealed class SolridexBusinessContracts_AutoCompleteSearchData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.AutoCompleteSearchData>
    {
        public SolridexBusinessContracts_AutoCompleteSearchData_StaticJsonSerializer()
            : base(false)
        {
        }

        private static IStaticSerializer<global::Solridex.Business.Contracts.AutoCompleteSearchData> _instance = null;

        public static IStaticSerializer<global::Solridex.Business.Contracts.AutoCompleteSearchData> Instance
        {
            get
            {
                return _instance ??
                       (_instance =
                        new global::Solridex.Support.Serialization.SolridexBusinessContracts_AutoCompleteSearchData_StaticJsonSerializer());
            }
        }

        protected override void ReadProperty(global::Solridex.Business.Contracts.AutoCompleteSearchData entity,
            string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadLabelValue(entity, reader, out overChar);
                    break;
                case 1:
                    ReadValueValue(entity, reader, out overChar);
                    break;
                case 2:
                    ReadTypeValue(entity, reader, out overChar);
                    break;
                case 3:
                    ReadImageValue(entity, reader, out overChar);
                    break;
                case 4:
                    ReadImageFullValue(entity, reader, out overChar);
                    break;
                case 5:
                    ReadCategoryValue(entity, reader, out overChar);
                    break;
                case 6:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    break;
                case 7:
                    ReadCodeValue(entity, reader, out overChar);
                    break;
                case 8:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    break;
                case 9:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    break;
                case 10:
                    ReadErrorValue(entity, reader, out overChar);
                    break;
                case 11:
                    ReadResultValue(entity, reader, out overChar);
                    break;
                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        private void ReadLabelValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Label = reader.ReadString(currentChar, out overChar);
        }

        private void ReadValueValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Value = reader.ReadString(currentChar, out overChar);
        }

        private void ReadTypeValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Type = reader.ReadString(currentChar, out overChar);
        }

        private void ReadImageValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Image = reader.ReadString(currentChar, out overChar);
        }

        private void ReadImageFullValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.ImageFull = reader.ReadString(currentChar, out overChar);
        }

        private void ReadCategoryValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Category = reader.ReadString(currentChar, out overChar);
        }

        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(
                reader, currentChar, out overChar);
        }

        private void ReadCodeValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Code = reader.ReadNullableInteger(currentChar, out overChar);
        }

        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.ErrorType = reader.ReadString(currentChar, out overChar);
        }

        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.ErrorCode = reader.ReadNullableInteger(currentChar, out overChar);
        }

        private void ReadErrorValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader,
                currentChar, out overChar);
        }

        private void ReadResultValue(global::Solridex.Business.Contracts.AutoCompleteSearchData entity, JsonReader reader,
            out char? overChar)
        {
            char currentChar = reader.ReadNonWhiteSpaceChar();

            entity.Result = reader.ReadString(currentChar, out overChar);
        }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(12, StringComparer.OrdinalIgnoreCase)
                                                                       {
                                                                           {"LABEL", 0}, 
                                                                           {"VALUE", 1}, 
                                                                           {"TYPE", 2}, 
                                                                           {"IMAGE", 3}, 
                                                                           {"IMAGE_FULL", 4}, 
                                                                           {"CATEGORY", 5}, 
                                                                           {"MESSAGE", 6}, 
                                                                           {"CODE", 7}, 
                                                                           {"ERROR_TYPE", 8}, 
                                                                           {"ERROR_CODE", 9}, 
                                                                           {"ERROR", 10}, 
                                                                           {"RESULT", 11},                                                                                                                                 
                                                                       };

        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.AutoCompleteSearchData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var entityWriter = writer.OpenObject())
            {
                var item0 = entity.Label;
                if (item0 != null)
                {
                    entityWriter.WritePropertyName("label");
                    writer.WriteStringValue(item0);
                }

                var item1 = entity.Value;
                if (item1 != null)
                {
                    entityWriter.WritePropertyName("value");
                    writer.WriteStringValue(item1);
                }

                var item2 = entity.Type;
                if (item2 != null)
                {
                    entityWriter.WritePropertyName("type");
                    writer.WriteStringValue(item2);
                }

                var item3 = entity.Image;
                if (item3 != null)
                {
                    entityWriter.WritePropertyName("image");
                    writer.WriteStringValue(item3);
                }

                var item4 = entity.ImageFull;
                if (item4 != null)
                {
                    entityWriter.WritePropertyName("image_full");
                    writer.WriteStringValue(item4);
                }

                var item5 = entity.Category;
                if (item5 != null)
                {
                    entityWriter.WritePropertyName("category");
                    writer.WriteStringValue(item5);
                }

                var item6 = entity.ResponseMessage;
                if (item6 != null)
                {
                    entityWriter.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer,
                        item6);
                }

                var item7 = entity.Code;
                if (item7.HasValue)
                {
                    entityWriter.WritePropertyName("code");
                    writer.Write((long)item7.Value);
                }

                var item8 = entity.ErrorType;
                if (item8 != null)
                {
                    entityWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(item8);
                }

                var item9 = entity.ErrorCode;
                if (item9.HasValue)
                {
                    entityWriter.WritePropertyName("error_code");
                    writer.Write((long)item9.Value);
                }

                var item10 = entity.Error;
                if (item10 != null)
                {
                    entityWriter.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, item10);
                }

                var item11 = entity.Result;
                if (item11 != null)
                {
                    entityWriter.WritePropertyName("result");
                    writer.WriteStringValue(item11);
                }
            }
        }
    }
}
