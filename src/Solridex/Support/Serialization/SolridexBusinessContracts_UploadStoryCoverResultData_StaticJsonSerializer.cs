using System;
using System.Collections.Generic;
using Umbrella.Web.Serialization;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;

// Generated: Do not modify!

namespace Solridex.Support.Serialization {
	/// <summary>
	/// Represents a Umbrella static serializer for <see cref="Solridex.Business.Contracts.UploadStoryCoverResultData"/>.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_UploadStoryCoverResultData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.UploadStoryCoverResultData> {
		/// <summary>
		/// Initializes a new instance of the <see cref="SolridexBusinessContracts_UploadStoryCoverResultData_StaticJsonSerializer"/> class.
		/// </summary>
		public SolridexBusinessContracts_UploadStoryCoverResultData_StaticJsonSerializer() : base(false) {}
		
		/// <summary>
		/// Gets the serializer instance.
		/// </summary>
		public new static IStaticSerializer<Solridex.Business.Contracts.UploadStoryCoverResultData> Instance {
			get { return _instance ?? (_instance = new SolridexBusinessContracts_UploadStoryCoverResultData_StaticJsonSerializer()); }
		}

		/// <summary>
		/// Deserializes a specific property.
		/// </summary>
		/// <param name="entity">The instance being deserialized.</param>
		/// <param name="propertyName">The name of a value that needs to be deserialized.</param>
		/// <param name="reader">The current reader.</param>
		/// <param name="overChar">Returns the last character read when it does not represent the end of the entity.</param>
		protected override void ReadProperty(Solridex.Business.Contracts.UploadStoryCoverResultData entity, string propertyName, JsonReader reader, out Char? overChar) {
			switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
				case 0: ReadCoverValue(entity, reader, out overChar); break;
					
				case 1: ReadResponseMessageValue(entity, reader, out overChar); break;
					
				case 2: ReadCodeValue(entity, reader, out overChar); break;
					
				case 3: ReadErrorTypeValue(entity, reader, out overChar); break;
					
				case 4: ReadErrorCodeValue(entity, reader, out overChar); break;
					
				case 5: ReadErrorValue(entity, reader, out overChar); break;
					
				case 6: ReadResultValue(entity, reader, out overChar); break;
					
				default: reader.SkipItem(out overChar); break;
			}
		}

		private void ReadCoverValue(Solridex.Business.Contracts.UploadStoryCoverResultData entity, JsonReader reader, out Char? overChar) {
			entity.Cover = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResponseMessageValue(Solridex.Business.Contracts.UploadStoryCoverResultData entity, JsonReader reader, out Char? overChar) {
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCodeValue(Solridex.Business.Contracts.UploadStoryCoverResultData entity, JsonReader reader, out Char? overChar) {
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorTypeValue(Solridex.Business.Contracts.UploadStoryCoverResultData entity, JsonReader reader, out Char? overChar) {
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorCodeValue(Solridex.Business.Contracts.UploadStoryCoverResultData entity, JsonReader reader, out Char? overChar) {
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorValue(Solridex.Business.Contracts.UploadStoryCoverResultData entity, JsonReader reader, out Char? overChar) {
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResultValue(Solridex.Business.Contracts.UploadStoryCoverResultData entity, JsonReader reader, out Char? overChar) {
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		/// <summary>
		/// Serializes an entity instance.
		/// </summary>
		/// <param name="writer">A <see cref="T:Umbrella.Web.Serialization.Json.JsonWriter"/> that is used to write serialized data to a character array.</param>
		/// <param name="entity">The entity instance to serialize.</param>
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.UploadStoryCoverResultData entity) {
			if (entity == null) {
				writer.WriteNullValue();
				return;
			}
			
			using (var jsonObject = writer.OpenObject()) {
				var cover = entity.Cover;
				if (null != cover) {
					jsonObject.WritePropertyName("cover");
					writer.WriteStringValue(cover);
				}
				
				var responseMessage = entity.ResponseMessage;
				if (null != responseMessage) {
					jsonObject.WritePropertyName("message");
					SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessage);
				}
				
				var code = entity.Code;
				if (null != code) {
					jsonObject.WritePropertyName("code");
					writer.Write((long)code.Value);
				}
				
				var errorType = entity.ErrorType;
				if (null != errorType) {
					jsonObject.WritePropertyName("error_type");
					writer.WriteStringValue(errorType);
				}
				
				var errorCode = entity.ErrorCode;
				if (null != errorCode) {
					jsonObject.WritePropertyName("error_code");
					writer.Write((long)errorCode.Value);
				}
				
				var error = entity.Error;
				if (null != error) {
					jsonObject.WritePropertyName("error");
					SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, error);
				}
				
				var result = entity.Result;
				if (null != result) {
					jsonObject.WritePropertyName("result");
					writer.WriteStringValue(result);
				}
			}
		}

		private static IStaticSerializer<Solridex.Business.Contracts.UploadStoryCoverResultData> _instance;
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(7, StringComparer.OrdinalIgnoreCase) {
			{"COVER", 0},
			{"MESSAGE", 1},
			{"CODE", 2},
			{"ERROR_TYPE", 3},
			{"ERROR_CODE", 4},
			{"ERROR", 5},
			{"RESULT", 6}
		};
	}
}
