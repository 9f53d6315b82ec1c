#pragma warning disable

using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;


namespace Solridex.Support.Serialization
{
    /// <summary>
    ///  Serializer Implementation for SupportTreeData.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_SupportTreeData_StaticJsonSerializer
        : StaticJsonSerializerBase<global::Solridex.Business.Contracts.SupportTreeData>
    {
        /// <summary>
        ///  Constructs a new instance of the class.
        /// </summary>
        public SolridexBusinessContracts_SupportTreeData_StaticJsonSerializer()
            : base(false)
        {
        }

        private static IStaticSerializer<global::Solridex.Business.Contracts.SupportTreeData> _instance = null;

        /// <summary>
        ///  Returns the "singleton" instance of the serializer instance.
        /// </summary>
        public static IStaticSerializer<global::Solridex.Business.Contracts.SupportTreeData> Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_SupportTreeData_StaticJsonSerializer();
                }
                return _instance;
            }
        }

        private static readonly Dictionary<string, Int32> _propertyMap = new Dictionary<string, Int32>(8, StringComparer.OrdinalIgnoreCase)
        {
            { "ZENDESKFIELDS", 0 },
            { "FLOWS", 1 },
            { "MESSAGE", 2 },
            { "CODE", 3 },
            { "ERROR_TYPE", 4 },
            { "ERROR_CODE", 5 },
            { "ERROR", 6 },
            { "RESULT", 7 }
        };

        /// <summary>
        ///  Assigns a value from the stream to a property on the entity.
        /// </summary>
        protected override void ReadProperty(global::Solridex.Business.Contracts.SupportTreeData entity, System.String propertyName, JsonReader reader, out System.Nullable<System.Char> overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
                case 0:
                    ReadZendeskFieldsValue(entity, reader, out overChar);
                    break;

                case 1:
                    ReadFlowsValue(entity, reader, out overChar);
                    break;

                case 2:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    break;

                case 3:
                    ReadCodeValue(entity, reader, out overChar);
                    break;

                case 4:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    break;

                case 5:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    break;

                case 6:
                    ReadErrorValue(entity, reader, out overChar);
                    break;

                case 7:
                    ReadResultValue(entity, reader, out overChar);
                    break;

                default:
                    reader.SkipItem(out overChar);
                    break;
            }
        }

        private void ReadZendeskFieldsValue(global::Solridex.Business.Contracts.SupportTreeData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            switch (reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar)) {
                case JsonReaderExtension.CollectionType.SingleItem:
                    var collection = new List<System.String>();
                    var item = default(System.String);
                    item = reader.ReadString(overChar.Value, out overChar);
                    collection.Add(item);
                    entity.ZendeskFields = collection.ToArray();
                    break;

                case JsonReaderExtension.CollectionType.Collection:
                    var collection2 = new List<System.String>();
                    var item2 = default(System.String);
                    while (reader.MoveToNextCollectionItem(ref overChar)) {
                        item2 = reader.ReadString(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                        collection2.Add(item2);
                    }
                    entity.ZendeskFields = collection2.ToArray();
                    break;
            }
        }

        private void ReadFlowsValue(global::Solridex.Business.Contracts.SupportTreeData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            switch (reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar)) {
                case JsonReaderExtension.CollectionType.SingleItem:
                    var collection = new List<global::Solridex.Business.Contracts.ReportFlowData>();
                    var item = default(global::Solridex.Business.Contracts.ReportFlowData);
                    item = global::Solridex.Support.Serialization.SolridexBusinessContracts_ReportFlowData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                    collection.Add(item);
                    entity.Flows = collection.ToArray();
                    break;

                case JsonReaderExtension.CollectionType.Collection:
                    var collection2 = new List<global::Solridex.Business.Contracts.ReportFlowData>();
                    var item2 = default(global::Solridex.Business.Contracts.ReportFlowData);
                    while (reader.MoveToNextCollectionItem(ref overChar)) {
                        item2 = global::Solridex.Support.Serialization.SolridexBusinessContracts_ReportFlowData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                        collection2.Add(item2);
                    }
                    entity.Flows = collection2.ToArray();
                    break;
            }
        }

        private void ReadResponseMessageValue(global::Solridex.Business.Contracts.SupportTreeData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.ResponseMessage = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCodeValue(global::Solridex.Business.Contracts.SupportTreeData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorTypeValue(global::Solridex.Business.Contracts.SupportTreeData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorCodeValue(global::Solridex.Business.Contracts.SupportTreeData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorValue(global::Solridex.Business.Contracts.SupportTreeData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.Error = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResultValue(global::Solridex.Business.Contracts.SupportTreeData entity, JsonReader reader, out System.Nullable<System.Char> overChar) {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        ///  Writes the content of the entity to the stream.
        /// </summary>
        protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.SupportTreeData entity)
        {
            if (entity == null) {
                writer.WriteNullValue();
                return;
            }
            using(var objectWriter = writer.OpenObject())
            {
                {
                    var value = default(System.String[]);
                    value = entity.ZendeskFields;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("zendeskFields");
                        writer.Write('[');
                        var values = value.GetEnumerator();
                        if (values.MoveNext()) {
                            writer.WriteStringValue(((System.String)(values.Current)));
                            while (values.MoveNext()) {
                                writer.Write(',');
                                writer.WriteStringValue(((System.String)(values.Current)));
                            }
                        }
                        writer.Write(']');
                    }
                }

                {
                    var value = default(global::Solridex.Business.Contracts.ReportFlowData[]);
                    value = entity.Flows;
                    if ((value != null))
                    {
                        objectWriter.WritePropertyName("flows");
                        writer.Write('[');
                        var values = value.GetEnumerator();
                        if (values.MoveNext()) {
                            var itemValue = ((global::Solridex.Business.Contracts.ReportFlowData)(values.Current));
                            if ((itemValue == null))
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                global::Solridex.Support.Serialization.SolridexBusinessContracts_ReportFlowData_StaticJsonSerializer.Instance.Serialize(writer, itemValue);
                            }
                            while (values.MoveNext()) {
                                writer.Write(',');
                                itemValue = ((global::Solridex.Business.Contracts.ReportFlowData)(values.Current));
                                if ((itemValue == null))
                                {
                                    writer.WriteNullValue();
                                }
                                else
                                {
                                    global::Solridex.Support.Serialization.SolridexBusinessContracts_ReportFlowData_StaticJsonSerializer.Instance.Serialize(writer, itemValue);
                                }
                            }
                        }
                        writer.Write(']');
                    }
                }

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
