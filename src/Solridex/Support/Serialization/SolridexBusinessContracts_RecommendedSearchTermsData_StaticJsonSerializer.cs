namespace Solridex.Support.Serialization
{
    using System;
    using System.Collections.Generic;
    using velneNex.Umbrella.Extensions;
    using Umbrella.Web.Serialization.Json;

    /// <summary>
    /// Represents a class that has the capability to perform JSON serialization or deserialization of detailed model "Solridex.Business.Contracts.RecommendedSearchTermsData" objects in a static way.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_RecommendedSearchTermsData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.RecommendedSearchTermsData>
    {
        /// <summary>
        /// The static instance variable.  We hold this variable privately to respect our
        /// internal use, while using <see cref="Instance"/> to expose a property to users.
        /// </summary>
        private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.RecommendedSearchTermsData> _instance = null;

        /// <summary>
        /// Sets up the map of expected properties.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int> (8, System.StringComparer.OrdinalIgnoreCase)
        {
            { "SEARCH_TERMS", 0 }, { "TOTAL", 1 }, { "MESSAGE", 2 }, { "CODE", 3 }, { "ERROR_TYPE", 4 }, { "ERROR_CODE", 5 }, { "ERROR", 6 }, { "RESULT", 7 }
        };

        /// <summary>
        /// Initializes the Solridex.Business.Contracts.RecommendedSearchTermsData_StaticJsonSerializer.
        /// </summary>
        public SolridexBusinessContracts_RecommendedSearchTermsData_StaticJsonSerializer () : base(false)
        {
        }

        /// <summary>
        /// Gets an instance of the serializer, simplifying the task of using this class by following
		/// the singleton design pattern.
        /// </summary>
        /// <returns>An instance of the serializer, accessed through the singleton design pattern.</returns>
        public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.RecommendedSearchTermsData> Instance
        {
            get
            {
                // Retrieve or generate the instance as needed.
                return _instance ?? (_instance = new SolridexBusinessContracts_RecommendedSearchTermsData_StaticJsonSerializer());
            }
        }

        /// <summary>
        /// Reads a JSON-encoded property from the provided reader and inserts it into the given entity.
        /// </summary>
        /// <param name="entity">The entity on which to set the deserialized value.</param>
        /// <param name="propertyName">The name of the property that we are trying to read the value for.</param>
        /// <param name="reader">The reader being used to deserialize the entity object.</param>
        /// <param name="overChar">The last character read from the reader, usually to check for the end of a collection. This is not typically used and will return the same char that was sent in.</param>
        protected override void ReadProperty (Solridex.Business.Contracts.RecommendedSearchTermsData entity, string propertyName, JsonReader reader, out char? overChar)
        {
            // Find out what field this JSON property maps to and set it appropriately
            switch (_propertyMap.GetValueOrDefault(propertyName, -1))
            {
                case 0: ReadSearchTermsValue(entity, reader, out overChar); break;
                case 1: ReadTotalValue(entity, reader, out overChar); break;
                case 2: ReadResponseMessageValue(entity, reader, out overChar); break;
                case 3: ReadCodeValue(entity, reader, out overChar); break;
                case 4: ReadErrorTypeValue(entity, reader, out overChar); break;
                case 5: ReadErrorCodeValue(entity, reader, out overChar); break;
                case 6: ReadErrorValue(entity, reader, out overChar); break;
                case 7: ReadResultValue(entity, reader, out overChar); break;
                default: reader.SkipItem(out overChar); break;
            }
        }

        private void ReadSearchTermsValue (Solridex.Business.Contracts.RecommendedSearchTermsData entity, JsonReader reader, out char? overChar)
        {
            var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);

            if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
            {
                // This is a single-string collection
                var list = new List<string>();

                // Create a visible variable to hold our items
                string item = null;

                // Read our string and add it directly
                item = reader.ReadString(overChar.Value, out overChar);
                list.Add(item);
                entity.SearchTerms = list.ToArray();
            }
            else if (collectionType == JsonReaderExtension.CollectionType.Collection)
            {
                // This is a multiple-string collection
                var list = new List<string>();

                // Create a visible variable to hold our items
                string item = null;

                // Cycle through each entry in the collection
                while (reader.MoveToNextCollectionItem(ref overChar))
                {
                    // Make sure that we read our string appropriately depending on the previously read character
                    item = reader.ReadString(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                    list.Add(item);
                }

                entity.SearchTerms = list.ToArray();
            }
        }

        private void ReadTotalValue (Solridex.Business.Contracts.RecommendedSearchTermsData entity, JsonReader reader, out char? overChar)
        {
            entity.Total = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResponseMessageValue (Solridex.Business.Contracts.RecommendedSearchTermsData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCodeValue (Solridex.Business.Contracts.RecommendedSearchTermsData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorTypeValue (Solridex.Business.Contracts.RecommendedSearchTermsData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorCodeValue (Solridex.Business.Contracts.RecommendedSearchTermsData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorValue (Solridex.Business.Contracts.RecommendedSearchTermsData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResultValue (Solridex.Business.Contracts.RecommendedSearchTermsData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        /// <summary>
        /// Writes the given object as JSON to the output.
        /// </summary>
        /// <param name="writer">JsonWriter to write the serialized JSON to.</param>
        /// <param name="entity">Object to serialize to JSON.</param>
        protected override void SerializeCore (JsonWriter writer, Solridex.Business.Contracts.RecommendedSearchTermsData entity)
        {
            if (entity == null)
            {
                writer.WriteNullValue();
                return;
            }

            using (var objWriter = writer.OpenObject())
            {
                string[] searchTerms = entity.SearchTerms;

                if (searchTerms != null)
                {
                    objWriter.WritePropertyName ("search_terms");
                    writer.Write('[');

                    var searchTermsEnum = searchTerms.GetEnumerator();
                    if (searchTermsEnum.MoveNext())
                    {
                        writer.WriteStringValue ((string)searchTermsEnum.Current);
                        while (searchTermsEnum.MoveNext())
                        {
                            writer.Write(',');
                            writer.WriteStringValue ((string)searchTermsEnum.Current);
                        }
                    }

                    writer.Write(']');
                }

                objWriter.WritePropertyName ("total");
                writer.Write((long)entity.Total);

                Solridex.Business.Contracts.ResponseMessageBase responseMessage = entity.ResponseMessage;

                if (responseMessage != null)
                {
                    objWriter.WritePropertyName ("message");
                    SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize (writer, responseMessage);
                }

                int? code = entity.Code;

                if (code.HasValue)
                {
                    objWriter.WritePropertyName ("code");
                    writer.Write((long)code.Value);
                }

                string errorType = entity.ErrorType;

                if (errorType != null)
                {
                    objWriter.WritePropertyName ("error_type");
                    writer.WriteStringValue (errorType);
                }

                int? errorCode = entity.ErrorCode;

                if (errorCode.HasValue)
                {
                    objWriter.WritePropertyName ("error_code");
                    writer.Write((long)errorCode.Value);
                }

                Solridex.Business.Contracts.ResponseErrorData error = entity.Error;

                if (error != null)
                {
                    objWriter.WritePropertyName ("error");
                    SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize (writer, error);
                }

                string result = entity.Result;

                if (result != null)
                {
                    objWriter.WritePropertyName ("result");
                    writer.WriteStringValue (result);
                }
            }
        }
    }
}
