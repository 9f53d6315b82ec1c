namespace Solridex.Support.Serialization
{
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Linq;
    using velneNex.Umbrella.Extensions;
    using Umbrella.Web.Serialization;
    using Umbrella.Web.Serialization.Json;
    
    #pragma warning disable 162 // unreachable code
    #pragma warning disable 168 // unused variable
    #pragma warning disable 219 // unused variable
    #pragma warning disable 414 // unused field
    
    /// <summary>
    /// Static type deserializer and serializer for instances of <see cref="Solridex.Business.Contracts.ParagraphsData"/>.
    /// </summary>
    [GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_ParagraphsData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.ParagraphsData>
    {
        #region Constructors
        
        /// <summary>
        /// Initializes an instance of the <see cref="SolridexBusinessContracts_ParagraphsData_StaticJsonSerializer"/> object.
        /// </summary>
        public SolridexBusinessContracts_ParagraphsData_StaticJsonSerializer()
            : base(false)
        {
            //Nothing.
        }

        #endregion
        #region Properties

        /// <summary>
        /// Gets the instance of the serializer.
        /// </summary>
        public static IStaticSerializer<Solridex.Business.Contracts.ParagraphsData> Instance { get { return _instance ?? (_instance = new SolridexBusinessContracts_ParagraphsData_StaticJsonSerializer()); } }

        #endregion
        #region Methods

        /// <summary>
        /// Reads a property of <paramref name="entity"/> from JSON.
        /// </summary>
        /// <param name="entity">The entity to deserialize.</param>
        /// <param name="propertyName">The name of the property.</param>
        /// <param name="reader">The reader from which to read.</param>
        /// <param name="overChar">Contains the extra non-whitespace character that was read, if any, or <c>null</c>.</param>
        protected override void ReadProperty(Solridex.Business.Contracts.ParagraphsData entity, string propertyName, JsonReader reader, out Char? overChar)
        {
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0:
                    ReadParagraphsValue(entity, reader, out overChar);
                    return;
                case 1:
                    ReadResponseMessageValue(entity, reader, out overChar);
                    return;
                case 2:
                    ReadCodeValue(entity, reader, out overChar);
                    return;
                case 3:
                    ReadErrorTypeValue(entity, reader, out overChar);
                    return;
                case 4:
                    ReadErrorCodeValue(entity, reader, out overChar);
                    return;
                case 5:
                    ReadErrorValue(entity, reader, out overChar);
                    return;
                case 6:
                    ReadResultValue(entity, reader, out overChar);
                    return;
                default:
                    reader.SkipItem(out overChar);
                    return;
            }
        }

        private void ReadParagraphsValue(Solridex.Business.Contracts.ParagraphsData entity, JsonReader reader, out Char? overChar)
        {
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
            
            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                var tmpValues = new List<Solridex.Business.Contracts.ParagraphData>();
                var tmpValue = default(Solridex.Business.Contracts.ParagraphData);
                
                tmpValue = SolridexBusinessContracts_ParagraphData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
                tmpValues.Add(tmpValue);
                entity.Paragraphs = tmpValues.ToArray();
            }
            else if (collectionType != JsonReaderExtension.CollectionType.Empty)
            {
                var tmpValues = new List<Solridex.Business.Contracts.ParagraphData>();
                var tmpValue = default(Solridex.Business.Contracts.ParagraphData);
                    
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    tmpValue = SolridexBusinessContracts_ParagraphData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    tmpValues.Add(tmpValue);
                }
                
                entity.Paragraphs = tmpValues.ToArray();
            }
            
        }

        private void ReadResponseMessageValue(Solridex.Business.Contracts.ParagraphsData entity, JsonReader reader, out Char? overChar)
        {
            var tmpValue = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ResponseMessage = tmpValue;            
        }

        private void ReadCodeValue(Solridex.Business.Contracts.ParagraphsData entity, JsonReader reader, out Char? overChar)
        {
            int? tmpValue = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Code = tmpValue;            
        }

        private void ReadErrorTypeValue(Solridex.Business.Contracts.ParagraphsData entity, JsonReader reader, out Char? overChar)
        {
            string tmpValue = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ErrorType = tmpValue;            
        }

        private void ReadErrorCodeValue(Solridex.Business.Contracts.ParagraphsData entity, JsonReader reader, out Char? overChar)
        {
            int? tmpValue = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.ErrorCode = tmpValue;            
        }

        private void ReadErrorValue(Solridex.Business.Contracts.ParagraphsData entity, JsonReader reader, out Char? overChar)
        {
            var tmpValue = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Error = tmpValue;            
        }

        private void ReadResultValue(Solridex.Business.Contracts.ParagraphsData entity, JsonReader reader, out Char? overChar)
        {
            string tmpValue = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
            entity.Result = tmpValue;            
        }

        /// <summary>
        /// Writes an instance of <see cref="Solridex.Business.Contracts.ParagraphsData"/> to a JSON writer.
        /// </summary>
        /// <param name="writer">The writer to which the instance will be written.</param>
        /// <param name="entity">The instance to write.</param>
        protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.ParagraphsData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }
            
            using (var objectWriter = writer.OpenObject())
            {
                int? tmpValue;
                string tmpString;
                Solridex.Business.Contracts.ParagraphData[] tmpValues;
                
                if ((tmpValues = entity.Paragraphs) != null)
                {
                    objectWriter.WritePropertyName("paragraphs");
                    writer.Write('[');
                    
                    var en = tmpValues.GetEnumerator();
                    
                    if (en.MoveNext())
                    {
                        var tmpItem = (Solridex.Business.Contracts.ParagraphData)en.Current;
                        
                        if (tmpItem == null)
                        {
                            writer.WriteNullValue();
                        }
                        else
                        {
                            SolridexBusinessContracts_ParagraphData_StaticJsonSerializer.Instance.Serialize(writer, tmpItem);
                        }
                        
                        while (en.MoveNext())
                        {
                            writer.Write(',');
                            
                            tmpItem = (Solridex.Business.Contracts.ParagraphData)en.Current;
                            
                            if (tmpItem == null)
                            {
                                writer.WriteNullValue();
                            }
                            else
                            {
                                SolridexBusinessContracts_ParagraphData_StaticJsonSerializer.Instance.Serialize(writer, tmpItem);
                            }
                        }
                    }
                    
                    writer.Write(']');
                }
                Solridex.Business.Contracts.ResponseMessageBase tmpValue2;
                
                if ((tmpValue2 = entity.ResponseMessage) != null)
                {
                    objectWriter.WritePropertyName("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, tmpValue2);
                }
                if ((tmpValue = entity.Code).HasValue)
                {
                    objectWriter.WritePropertyName("code");
                    writer.Write(tmpValue.Value);
                }
                if ((tmpString = entity.ErrorType) != null)
                {
                    objectWriter.WritePropertyName("error_type");
                    writer.WriteStringValue(tmpString);
                }
                if ((tmpValue = entity.ErrorCode).HasValue)
                {
                    objectWriter.WritePropertyName("error_code");
                    writer.Write(tmpValue.Value);
                }
                Solridex.Business.Contracts.ResponseErrorData tmpValue5;
                
                if ((tmpValue5 = entity.Error) != null)
                {
                    objectWriter.WritePropertyName("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, tmpValue5);
                }
                if ((tmpString = entity.Result) != null)
                {
                    objectWriter.WritePropertyName("result");
                    writer.WriteStringValue(tmpString);
                }
            }
        }

        #endregion
        #region Fields

        private static IStaticSerializer<Solridex.Business.Contracts.ParagraphsData> _instance = null;
        private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(7, StringComparer.OrdinalIgnoreCase)
        {
            { "PARAGRAPHS", 0 },
            { "MESSAGE", 1 },
            { "CODE", 2 },
            { "ERROR_TYPE", 3 },
            { "ERROR_CODE", 4 },
            { "ERROR", 5 },
            { "RESULT", 6 }
        };
        #endregion
    }
}
