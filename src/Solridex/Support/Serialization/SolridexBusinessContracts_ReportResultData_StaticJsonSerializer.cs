using Solridex.Business.Contracts;

using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ReportResultData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.ReportResultData>
    {
        public static IStaticSerializer<Solridex.Business.Contracts.ReportResultData> Instance
        {
            get { return _instance ?? (_instance = new SolridexBusinessContracts_ReportResultData_StaticJsonSerializer()); }
        }
        private static IStaticSerializer<Solridex.Business.Contracts.ReportResultData> _instance = null;

        public SolridexBusinessContracts_ReportResultData_StaticJsonSerializer() : base(false) { }

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(6, StringComparer.OrdinalIgnoreCase)
        {
             {"MESSAGE", 0}
            ,{"CODE", 1}
            ,{"ERROR_TYPE", 2}
            ,{"ERROR_CODE", 3}
            ,{"ERROR", 4}
            ,{"RESULT", 5}
        };

        protected override void ReadProperty(Solridex.Business.Contracts.ReportResultData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    this.ReadResponseMessageValue(entity, reader, out overChar);
                    break;
                case 1:
                    this.ReadCodeValue(entity, reader, out overChar);
                    break;
                case 2:
                    this.ReadErrorTypeValue(entity, reader, out overChar);
                    break;
                case 3:
                    this.ReadErrorCodeValue(entity, reader, out overChar);
                    break;
                case 4:
                    this.ReadErrorValue(entity, reader, out overChar);
                    break;
                case 5:
                    this.ReadResultValue(entity, reader, out overChar);
                    break;
                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        private void ReadResponseMessageValue(Solridex.Business.Contracts.ReportResultData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadCodeValue(Solridex.Business.Contracts.ReportResultData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorTypeValue(Solridex.Business.Contracts.ReportResultData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorCodeValue(Solridex.Business.Contracts.ReportResultData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadErrorValue(Solridex.Business.Contracts.ReportResultData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }
        private void ReadResultValue(Solridex.Business.Contracts.ReportResultData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.ReportResultData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
            }
            else using (var objWriter = writer.OpenObject())
            {
                var currentValueToResponseMessage = entity.ResponseMessage;
                if (currentValueToResponseMessage != null)
                {
                    objWriter.WritePropertyName("message");

                    Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, currentValueToResponseMessage);
                }

                var currentValueToCode = entity.Code;
                if (currentValueToCode != null)
                {
                    objWriter.WritePropertyName("code");
                    writer.Write(currentValueToCode.Value);
                }

                var currentValueToErrorType = entity.ErrorType;
                if (currentValueToErrorType != null)
                {
                    objWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(currentValueToErrorType);
                }

                var currentValueToErrorCode = entity.ErrorCode;
                if (currentValueToErrorCode != null)
                {
                    objWriter.WritePropertyName("error_code");
                    writer.Write(currentValueToErrorCode.Value);
                }

                var currentValueToError = entity.Error;
                if (currentValueToError != null)
                {
                    objWriter.WritePropertyName("error");

                    Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, currentValueToError);
                }

                var currentValueToResult = entity.Result;
                if (currentValueToResult != null)
                {
                    objWriter.WritePropertyName("result");
                    writer.WriteStringValue(currentValueToResult);
                }
            }
        }
    }
}
