namespace Solridex.Support.Serialization
{
    using System;
    using System.CodeDom.Compiler;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using CommonServiceLocator;
    using velneNex.Umbrella;
    using velneNex.Umbrella.Extensions;
    using velneNex.Umbrella.Validation;
    using velneNex.Umbrella.Web;
    using Umbrella.Web.Serialization.Json;

    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ReadingListData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.ReadingListData>
    {
        public SolridexBusinessContracts_ReadingListData_StaticJsonSerializer()
            : base(false)
        {
            return;
        }


        private static IStaticSerializer<global::Solridex.Business.Contracts.ReadingListData> _instance = null;
        public static IStaticSerializer<global::Solridex.Business.Contracts.ReadingListData> Instance
        {
            get
            {
                return _instance ?? (_instance = new SolridexBusinessContracts_ReadingListData_StaticJsonSerializer());
            }
        }


        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase)
        {
            { "ID", 0 },
            { "NAME", 1 },
            { "USER", 2 },
            { "NUMSTORIES", 3 },
            { "SAMPLE_COVERS", 4 },
            { "COVER", 5 },
            { "COVERURL", 6 },
            { "BACKGROUND", 7 },
            { "TAGS", 8 },
            { "FEATURED", 9 },
            { "ISFEATURED", 10 },
            { "MESSAGE", 11 },
            { "CODE", 12 },
            { "ERROR_TYPE", 13 },
            { "ERROR_CODE", 14 },
            { "ERROR", 15 },
            { "RESULT", 16 }
        };
        protected override void ReadProperty(global::Solridex.Business.Contracts.ReadingListData entity, string propertyName, JsonReader reader, out Char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadIdValue(entity, reader, out overChar);
                    return;
                case 1:
                    ReadNameValue(entity, reader, out overChar);
                    return;
                case 2:
                    ReadUserValue(entity, reader, out overChar);
                    return;
                case 3:
                    ReadNumStoriesValue(entity, reader, out overChar);
                    return;
                case 4:
                    ReadSampleCoversValue(entity, reader, out overChar);
                    return;
                case 5:
                    ReadCoverValue(entity, reader, out overChar);
                    return;
                case 6:
                    ReadCoverUrlValue(entity, reader, out overChar);
                    return;
                case 7:
                    ReadBackgroundValue(entity, reader, out overChar);
                    return;
                case 8:
                    ReadTagsValue(entity, reader, out overChar);
                    return;
                case 9:
                    ReadIsFeaturedValue(entity, reader, out overChar);
                    return;
                case 10:
                    ReadIsFeatured2Value(entity, reader, out overChar);
                    return;
                case 11:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                case 12:
                    ReadCodeValue(entity, reader, out overChar);
                    return;
                case 13:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                case 14:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                case 15:
                    ReadErrorValue(entity, reader, out overChar);
                    return;
                case 16:
                    ReadResultValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }


        private void ReadIdValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            global::System.String Id_local;
            Id_local = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Id = Id_local;
            return;
        }


        private void ReadNameValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            global::System.String Name_local;
            Name_local = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Name = Name_local;
            return;
        }


        private void ReadUserValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            global::Solridex.Business.Contracts.UserData User_local;
            User_local = global::Solridex.Support.Serialization.SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.User = User_local;
            return;
        }


        private void ReadNumStoriesValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            System.Int32 NumStories_local;
            NumStories_local = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.NumStories = NumStories_local;
            return;
        }


        private void ReadSampleCoversValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            switch (reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar))
            {
                case JsonReaderExtension.CollectionType.SingleItem:
                    {
                        List<global::System.String> SampleCovers_nullableList;
                        SampleCovers_nullableList = new List<global::System.String>();
                        global::System.String SampleCovers_nullableListElement;
                        SampleCovers_nullableListElement = null;
                        SampleCovers_nullableListElement = reader.ReadString(overChar.Value, out overChar);
                        SampleCovers_nullableList.Add(SampleCovers_nullableListElement);
                        entity.SampleCovers = SampleCovers_nullableList.ToArray();
                        break;
                    }
                case JsonReaderExtension.CollectionType.Collection:
                    {
                        List<global::System.String> SampleCovers_list;
                        SampleCovers_list = new List<global::System.String>();
                        global::System.String SampleCovers_listElement;
                        SampleCovers_listElement = null;
                        while (reader.MoveToNextCollectionItem(ref overChar))
                        {
                            SampleCovers_listElement = reader.ReadString(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                            SampleCovers_list.Add(SampleCovers_listElement);
                        }
                        entity.SampleCovers = SampleCovers_list.ToArray();
                        break;
                    }
                default:
                    break;
            }
            return;
        }


        private void ReadCoverValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            global::System.String Cover_local;
            Cover_local = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Cover = Cover_local;
            return;
        }


        private void ReadCoverUrlValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            global::System.String CoverUrl_local;
            CoverUrl_local = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.CoverUrl = CoverUrl_local;
            return;
        }


        private void ReadBackgroundValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            global::System.String Background_local;
            Background_local = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Background = Background_local;
            return;
        }


        private void ReadTagsValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            switch (reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar))
            {
                case JsonReaderExtension.CollectionType.SingleItem:
                    {
                        List<global::System.String> Tags_nullableList;
                        Tags_nullableList = new List<global::System.String>();
                        global::System.String Tags_nullableListElement;
                        Tags_nullableListElement = null;
                        Tags_nullableListElement = reader.ReadString(overChar.Value, out overChar);
                        Tags_nullableList.Add(Tags_nullableListElement);
                        entity.Tags = Tags_nullableList.ToArray();
                        break;
                    }
                case JsonReaderExtension.CollectionType.Collection:
                    {
                        List<global::System.String> Tags_list;
                        Tags_list = new List<global::System.String>();
                        global::System.String Tags_listElement;
                        Tags_listElement = null;
                        while (reader.MoveToNextCollectionItem(ref overChar))
                        {
                            Tags_listElement = reader.ReadString(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                            Tags_list.Add(Tags_listElement);
                        }
                        entity.Tags = Tags_list.ToArray();
                        break;
                    }
                default:
                    break;
            }
            return;
        }


        private void ReadIsFeaturedValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            System.Boolean IsFeatured_local;
            IsFeatured_local = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.IsFeatured = IsFeatured_local;
            return;
        }


        private void ReadIsFeatured2Value(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            System.Boolean IsFeatured2_local;
            IsFeatured2_local = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.IsFeatured2 = IsFeatured2_local;
            return;
        }


        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            global::Solridex.Business.Contracts.ResponseMessageBase ResponseMessage_local;
            ResponseMessage_local = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ResponseMessage = ResponseMessage_local;
            return;
        }


        private void ReadCodeValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            System.Nullable<System.Int32> Code_local;
            Code_local = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Code = Code_local;
            return;
        }


        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            global::System.String ErrorType_local;
            ErrorType_local = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ErrorType = ErrorType_local;
            return;
        }


        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            System.Nullable<System.Int32> ErrorCode_local;
            ErrorCode_local = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ErrorCode = ErrorCode_local;
            return;
        }


        private void ReadErrorValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            global::Solridex.Business.Contracts.ResponseErrorData Error_local;
            Error_local = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Error = Error_local;
            return;
        }


        private void ReadResultValue(global::Solridex.Business.Contracts.ReadingListData entity, JsonReader reader, out Char? overChar)
        {
            global::System.String Result_local;
            Result_local = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Result = Result_local;
            return;
        }


        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.ReadingListData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            using (JsonWriterExtensions.JsonObjectWriter objectWriter = writer.OpenObject())
            {
                string propertyValue_local;
                string[] arrayValue_local;
                IEnumerator IEnumerator_local;
                propertyValue_local = entity.Id;
                if (propertyValue_local != null)
                {
                    objectWriter.WritePropertyName("id");
                    writer.WriteStringValue(propertyValue_local);
                }
                propertyValue_local = entity.Name;
                if (propertyValue_local != null)
                {
                    objectWriter.WritePropertyName("name");
                    writer.WriteStringValue(propertyValue_local);
                }
                if (entity.User != null)
                {
                    objectWriter.WritePropertyName("user");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, entity.User);
                }
                objectWriter.WritePropertyName("numStories");
                writer.Write((long)entity.NumStories);
                arrayValue_local = entity.SampleCovers;
                if (arrayValue_local != null)
                {
                    objectWriter.WritePropertyName("sample_covers");
                    writer.Write('[');
                    IEnumerator_local = arrayValue_local.GetEnumerator();
                    if (IEnumerator_local.MoveNext())
                    {
                        writer.WriteStringValue(((String)IEnumerator_local.Current));
                        while (IEnumerator_local.MoveNext())
                        {
                            writer.Write(',');
                            writer.WriteStringValue(((String)IEnumerator_local.Current));
                        }
                    }
                    writer.Write(']');
                }
                propertyValue_local = entity.Cover;
                if (propertyValue_local != null)
                {
                    objectWriter.WritePropertyName("cover");
                    writer.WriteStringValue(propertyValue_local);
                }
                propertyValue_local = entity.CoverUrl;
                if (propertyValue_local != null)
                {
                    objectWriter.WritePropertyName("coverUrl");
                    writer.WriteStringValue(propertyValue_local);
                }
                propertyValue_local = entity.Background;
                if (propertyValue_local != null)
                {
                    objectWriter.WritePropertyName("background");
                    writer.WriteStringValue(propertyValue_local);
                }
                arrayValue_local = entity.Tags;
                if (arrayValue_local != null)
                {
                    objectWriter.WritePropertyName("Tags");
                    writer.Write('[');
                    IEnumerator_local = arrayValue_local.GetEnumerator();
                    if (IEnumerator_local.MoveNext())
                    {
                        writer.WriteStringValue(((String)IEnumerator_local.Current));
                        while (IEnumerator_local.MoveNext())
                        {
                            writer.Write(',');
                            writer.WriteStringValue(((String)IEnumerator_local.Current));
                        }
                    }
                    writer.Write(']');
                }
                objectWriter.WritePropertyName("featured");
                writer.Write(entity.IsFeatured);
                objectWriter.WritePropertyName("isFeatured");
                writer.Write(entity.IsFeatured2);
                if (entity.ResponseMessage != null)
                {
                    objectWriter.WritePropertyName("message");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, entity.ResponseMessage);
                }
                System.Nullable<System.Int32> nValue = entity.Code;
                if (nValue.HasValue)
                {
                    objectWriter.WritePropertyName("code");
                    writer.Write((long)nValue.Value);
                }
                propertyValue_local = entity.ErrorType;
                if (propertyValue_local != null)
                {
                    objectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(propertyValue_local);
                }
                nValue = entity.ErrorCode;
                if (nValue.HasValue)
                {
                    objectWriter.WritePropertyName("error_code");
                    writer.Write((long)nValue.Value);
                }
                if (entity.Error != null)
                {
                    objectWriter.WritePropertyName("error");
                    global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, entity.Error);
                }
                propertyValue_local = entity.Result;
                if (propertyValue_local != null)
                {
                    objectWriter.WritePropertyName("result");
                    writer.WriteStringValue(propertyValue_local);
                }
            }
            return;
        }
    }
}
