namespace Solridex.Support.Serialization
{
    using velneNex.Umbrella;
    using velneNex.Umbrella.Extensions;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Umbrella.Web.Serialization.Json;
    using Solridex.Business.Contracts;



    [System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ParagraphData_StaticJsonSerializer : global::Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<global::Solridex.Business.Contracts.ParagraphData>
    {
        public SolridexBusinessContracts_ParagraphData_StaticJsonSerializer()
            : base(false)
        {
        }




        public new static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ParagraphData> Instance { get { return (_instance ?? (_instance = new SolridexBusinessContracts_ParagraphData_StaticJsonSerializer())); } }



        protected override void ReadProperty(global::Solridex.Business.Contracts.ParagraphData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (global::velneNex.Umbrella.Extensions.DictionaryExtensions.GetValueOrDefault(_propertyMap, propertyName, -1))
            {
                case 0:
                    this.ReadIdValue(entity, reader, out overChar);
                    break;
                case 1:
                    this.ReadCommentCountValue(entity, reader, out overChar);
                    break;
                case 2:
                    this.ReadResponseMessageValue(entity, reader, out overChar);
                    break;
                case 3:
                    this.ReadCodeValue(entity, reader, out overChar);
                    break;
                case 4:
                    this.ReadErrorTypeValue(entity, reader, out overChar);
                    break;
                case 5:
                    this.ReadErrorCodeValue(entity, reader, out overChar);
                    break;
                case 6:
                    this.ReadErrorValue(entity, reader, out overChar);
                    break;
                case 7:
                    this.ReadResultValue(entity, reader, out overChar);
                    break;
                default:
                    JsonReaderExtension.SkipItem(reader, out overChar);
                    break;
            }
        }

        private void ReadIdValue(global::Solridex.Business.Contracts.ParagraphData entity, JsonReader reader, out char? overChar)
        {
            entity.Id = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadCommentCountValue(global::Solridex.Business.Contracts.ParagraphData entity, JsonReader reader, out char? overChar)
        {
            entity.CommentCount = JsonReaderExtension.ReadInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.ParagraphData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadCodeValue(global::Solridex.Business.Contracts.ParagraphData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = JsonReaderExtension.ReadNullableInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.ParagraphData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.ParagraphData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = JsonReaderExtension.ReadNullableInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadErrorValue(global::Solridex.Business.Contracts.ParagraphData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadResultValue(global::Solridex.Business.Contracts.ParagraphData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }


        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.ParagraphData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var obj = writer.OpenObject())
            {
                var p0 = entity.Id;
                if (p0 != null)
                {
                    obj.WritePropertyName("id");
                    writer.WriteStringValue(p0);
                }

                obj.WritePropertyName("commentCount");
                {
                    writer.Write((long)entity.CommentCount);
                }

                var p1 = entity.ResponseMessage;
                if (p1 != null)
                {
                    obj.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, p1);
                }

                var p2 = entity.Code;
                if (p2 != null)
                {
                    obj.WritePropertyName("code");
                    writer.Write((long)p2.Value);
                }

                var p3 = entity.ErrorType;
                if (p3 != null)
                {
                    obj.WritePropertyName("error_type");
                    writer.WriteStringValue(p3);
                }

                var p4 = entity.ErrorCode;
                if (p4 != null)
                {
                    obj.WritePropertyName("error_code");
                    writer.Write((long)p4.Value);
                }

                var p5 = entity.Error;
                if (p5 != null)
                {
                    obj.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, p5);
                }

                var p6 = entity.Result;
                if (p6 != null)
                {
                    obj.WritePropertyName("result");
                    writer.WriteStringValue(p6);
                }
            }
        }



        private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ParagraphData> _instance = null;

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(8, StringComparer.OrdinalIgnoreCase)
        {
            {"ID", 0},
            {"COMMENTCOUNT", 1},
            {"MESSAGE", 2},
            {"CODE", 3},
            {"ERROR_TYPE", 4},
            {"ERROR_CODE", 5},
            {"ERROR", 6},
            {"RESULT", 7},
        };
    }

}
