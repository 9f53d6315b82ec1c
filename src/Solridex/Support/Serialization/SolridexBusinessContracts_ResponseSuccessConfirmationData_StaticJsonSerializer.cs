#pragma warning disable

using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;


namespace Solridex.Support.Serialization
{
    /// <summary>
    ///  Serializer Implementation for ResponseSuccessConfirmationData.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ResponseSuccessConfirmationData_StaticJsonSerializer
        : StaticJsonSerializerBase<global::Solridex.Business.Contracts.ResponseSuccessConfirmationData>
    {
        /// <summary>
        ///  Constructs a new instance of the class.
        /// </summary>
        public SolridexBusinessContracts_ResponseSuccessConfirmationData_StaticJsonSerializer()
            : base(false)
        {
        }

        private static IStaticSerializer<global::Solridex.Business.Contracts.ResponseSuccessConfirmationData> _instance = null;

        /// <summary>
        ///  Returns the "singleton" instance of the serializer instance.
        /// </summary>
        public static IStaticSerializer<global::Solridex.Business.Contracts.ResponseSuccessConfirmationData> Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseSuccessConfirmationData_StaticJsonSerializer();
                }
                return _instance;
            }
        }

        private static readonly Dictionary<string, Int32> _propertyMap = new Dictionary<string, Int32>(6, StringComparer.OrdinalIgnoreCase)
        {
            { "MESSAGE", 0 },
            { "CODE", 1 },
            { "ERROR_TYPE", 2 },
            { "ERROR_CODE", 3 },
            { "ERROR", 4 },
            { "RESULT", 5 }
        };

        /// <summary>
        ///  Assigns a value from the stream to a property on the entity.
        /// </summary>
        protected override void ReadProperty(global::Solridex.Business.Contracts.ResponseSuccessConfirmationData entity, System.String propertyName, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
                case 0:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    break;

                case 1:
                    ReadCodeValue(entity, reader, out overChar);
                    break;

                case 2:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    break;

                case 3:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    break;

                case 4:
                    ReadErrorValue(entity, reader, out overChar);
                    break;

                case 5:
                    ReadResultValue(entity, reader, out overChar);
                    break;

                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.ResponseSuccessConfirmationData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.ResponseMessage = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCodeValue(global::Solridex.Business.Contracts.ResponseSuccessConfirmationData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.ResponseSuccessConfirmationData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.ResponseSuccessConfirmationData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorValue(global::Solridex.Business.Contracts.ResponseSuccessConfirmationData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.Error = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResultValue(global::Solridex.Business.Contracts.ResponseSuccessConfirmationData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        ///  Writes the content of the entity to the stream.
        /// </summary>
        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.ResponseSuccessConfirmationData entity)
        {
            if (entity == null) {
                writer.WriteNullValue();
                return;
            }
            using(var objectWriter = writer.OpenObject())
            {
                {
                    var value = default(global::Solridex.Business.Contracts.ResponseMessageBase);
                    value = entity.ResponseMessage;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("message");
                        global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, value);
                    }
                }

                {
                    var value = default(Nullable<System.Int32>);
                    value = entity.Code;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("code");
                        writer.Write(((System.Int32)(value.Value)));
                    }
                }

                {
                    var value = default(System.String);
                    value = entity.ErrorType;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("error_type");
                        writer.WriteStringValue(value);
                    }
                }

                {
                    var value = default(Nullable<System.Int32>);
                    value = entity.ErrorCode;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("error_code");
                        writer.Write(((System.Int32)(value.Value)));
                    }
                }

                {
                    var value = default(global::Solridex.Business.Contracts.ResponseErrorData);
                    value = entity.Error;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("error");
                        global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, value);
                    }
                }

                {
                    var value = default(System.String);
                    value = entity.Result;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("result");
                        writer.WriteStringValue(value);
                    }
                }
            }
        }
    }
}

#pragma warning restore
