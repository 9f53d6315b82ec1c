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
    public sealed class SolridexBusinessContracts_ReadingPositionData_StaticJsonSerializer : global::Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<global::Solridex.Business.Contracts.ReadingPositionData>
    {
        public SolridexBusinessContracts_ReadingPositionData_StaticJsonSerializer()
            : base(false)
        {
        }




        public new static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ReadingPositionData> Instance { get { return (_instance ?? (_instance = new SolridexBusinessContracts_ReadingPositionData_StaticJsonSerializer())); } }



        protected override void ReadProperty(global::Solridex.Business.Contracts.ReadingPositionData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (global::velneNex.Umbrella.Extensions.DictionaryExtensions.GetValueOrDefault(_propertyMap, propertyName, -1))
            {
                case 0:
                    this.ReadPartIdValue(entity, reader, out overChar);
                    break;
                case 1:
                    this.ReadPositionValue(entity, reader, out overChar);
                    break;
                case 2:
                    this.ReadLastReadDateStringValue(entity, reader, out overChar);
                    break;
                case 3:
                    this.ReadResponseMessageValue(entity, reader, out overChar);
                    break;
                case 4:
                    this.ReadCodeValue(entity, reader, out overChar);
                    break;
                case 5:
                    this.ReadErrorTypeValue(entity, reader, out overChar);
                    break;
                case 6:
                    this.ReadErrorCodeValue(entity, reader, out overChar);
                    break;
                case 7:
                    this.ReadErrorValue(entity, reader, out overChar);
                    break;
                case 8:
                    this.ReadResultValue(entity, reader, out overChar);
                    break;
                default:
                    JsonReaderExtension.SkipItem(reader, out overChar);
                    break;
            }
        }

        private void ReadPartIdValue(global::Solridex.Business.Contracts.ReadingPositionData entity, JsonReader reader, out char? overChar)
        {
            entity.PartId = JsonReaderExtension.ReadInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadPositionValue(global::Solridex.Business.Contracts.ReadingPositionData entity, JsonReader reader, out char? overChar)
        {
            entity.Position = JsonReaderExtension.ReadDouble(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadLastReadDateStringValue(global::Solridex.Business.Contracts.ReadingPositionData entity, JsonReader reader, out char? overChar)
        {
            entity.LastReadDateString = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.ReadingPositionData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadCodeValue(global::Solridex.Business.Contracts.ReadingPositionData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = JsonReaderExtension.ReadNullableInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.ReadingPositionData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.ReadingPositionData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = JsonReaderExtension.ReadNullableInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadErrorValue(global::Solridex.Business.Contracts.ReadingPositionData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadResultValue(global::Solridex.Business.Contracts.ReadingPositionData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }


        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.ReadingPositionData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var obj = writer.OpenObject())
            {
                obj.WritePropertyName("partId");
                {
                    writer.Write((long)entity.PartId);
                }

                obj.WritePropertyName("position");
                {
                    writer.Write(entity.Position);
                }

                var p0 = entity.LastReadDateString;
                if (p0 != null)
                {
                    obj.WritePropertyName("lastReadDate");
                    writer.WriteStringValue(p0);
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



        private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ReadingPositionData> _instance = null;

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(9, StringComparer.OrdinalIgnoreCase)
        {
            {"PARTID", 0},
            {"POSITION", 1},
            {"LASTREADDATE", 2},
            {"MESSAGE", 3},
            {"CODE", 4},
            {"ERROR_TYPE", 5},
            {"ERROR_CODE", 6},
            {"ERROR", 7},
            {"RESULT", 8},
        };
    }

}
