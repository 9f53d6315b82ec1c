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
    public sealed class SolridexBusinessContracts_LoginResponseData_StaticJsonSerializer : global::Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<global::Solridex.Business.Contracts.LoginResponseData>
    {
        public SolridexBusinessContracts_LoginResponseData_StaticJsonSerializer()
            : base(false)
        {
        }




        public new static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.LoginResponseData> Instance { get { return (_instance ?? (_instance = new SolridexBusinessContracts_LoginResponseData_StaticJsonSerializer())); } }



        protected override void ReadProperty(global::Solridex.Business.Contracts.LoginResponseData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            switch (global::velneNex.Umbrella.Extensions.DictionaryExtensions.GetValueOrDefault(_propertyMap, propertyName, -1))
            {
                case 0:
                    this.ReadTokenValue(entity, reader, out overChar);
                    break;
                case 1:
                    this.ReadUserValue(entity, reader, out overChar);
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

        private void ReadTokenValue(global::Solridex.Business.Contracts.LoginResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Token = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadUserValue(global::Solridex.Business.Contracts.LoginResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.User = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.LoginResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadCodeValue(global::Solridex.Business.Contracts.LoginResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = JsonReaderExtension.ReadNullableInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.LoginResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.LoginResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = JsonReaderExtension.ReadNullableInteger(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadErrorValue(global::Solridex.Business.Contracts.LoginResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }

        private void ReadResultValue(global::Solridex.Business.Contracts.LoginResponseData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = JsonReaderExtension.ReadString(reader, JsonReaderExtension.ReadNonWhiteSpaceChar(reader), out overChar);
        }


        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.LoginResponseData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var obj = writer.OpenObject())
            {
                var p0 = entity.Token;
                if (p0 != null)
                {
                    obj.WritePropertyName("token");
                    writer.WriteStringValue(p0);
                }

                var p1 = entity.User;
                if (p1 != null)
                {
                    obj.WritePropertyName("user");
                    SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, p1);
                }

                var p2 = entity.ResponseMessage;
                if (p2 != null)
                {
                    obj.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, p2);
                }

                var p3 = entity.Code;
                if (p3 != null)
                {
                    obj.WritePropertyName("code");
                    writer.Write((long)p3.Value);
                }

                var p4 = entity.ErrorType;
                if (p4 != null)
                {
                    obj.WritePropertyName("error_type");
                    writer.WriteStringValue(p4);
                }

                var p5 = entity.ErrorCode;
                if (p5 != null)
                {
                    obj.WritePropertyName("error_code");
                    writer.Write((long)p5.Value);
                }

                var p6 = entity.Error;
                if (p6 != null)
                {
                    obj.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, p6);
                }

                var p7 = entity.Result;
                if (p7 != null)
                {
                    obj.WritePropertyName("result");
                    writer.WriteStringValue(p7);
                }
            }
        }



        private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.LoginResponseData> _instance = null;

        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(8, StringComparer.OrdinalIgnoreCase)
        {
            {"TOKEN", 0},
            {"USER", 1},
            {"MESSAGE", 2},
            {"CODE", 3},
            {"ERROR_TYPE", 4},
            {"ERROR_CODE", 5},
            {"ERROR", 6},
            {"RESULT", 7},
        };
    }

}
