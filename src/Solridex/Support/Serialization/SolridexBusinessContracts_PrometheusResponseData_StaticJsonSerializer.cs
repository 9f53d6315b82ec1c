using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_PrometheusResponseData_StaticJsonSerializer : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.PrometheusResponseData>
	{
		public SolridexBusinessContracts_PrometheusResponseData_StaticJsonSerializer()
			: base(false)
		{
		}

		public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.PrometheusResponseData> Instance
		{
			get
			{
				return _instance ?? (_instance = new SolridexBusinessContracts_PrometheusResponseData_StaticJsonSerializer());
			}
		}

		private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.PrometheusResponseData> _instance = null;
		private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(6, System.StringComparer.OrdinalIgnoreCase)
		{
			{ "MESSAGE", 0 },
			{ "CODE", 1 },
			{ "ERROR_TYPE", 2 },
			{ "ERROR_CODE", 3 },
			{ "ERROR", 4 },
			{ "RESULT", 5 },
		};
		protected override void ReadProperty(Solridex.Business.Contracts.PrometheusResponseData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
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
		private void ReadResponseMessageValue(Solridex.Business.Contracts.PrometheusResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCodeValue(Solridex.Business.Contracts.PrometheusResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorTypeValue(Solridex.Business.Contracts.PrometheusResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorCodeValue(Solridex.Business.Contracts.PrometheusResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorValue(Solridex.Business.Contracts.PrometheusResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResultValue(Solridex.Business.Contracts.PrometheusResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.PrometheusResponseData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var objectWriter = writer.OpenObject())
			{
				var responseMessageValue = entity.ResponseMessage;
				if (responseMessageValue != null)
				{
					objectWriter.WritePropertyName("message");
					SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessageValue);
				}
				var codeValue = entity.Code;
				if (codeValue.HasValue)
				{
					objectWriter.WritePropertyName("code");
					writer.Write(codeValue.Value);
				}
				var errorTypeValue = entity.ErrorType;
				if (errorTypeValue != null)
				{
					objectWriter.WritePropertyName("error_type");
					writer.WriteStringValue(errorTypeValue);
				}
				var errorCodeValue = entity.ErrorCode;
				if (errorCodeValue.HasValue)
				{
					objectWriter.WritePropertyName("error_code");
					writer.Write(errorCodeValue.Value);
				}
				var errorValue = entity.Error;
				if (errorValue != null)
				{
					objectWriter.WritePropertyName("error");
					SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, errorValue);
				}
				var resultValue = entity.Result;
				if (resultValue != null)
				{
					objectWriter.WritePropertyName("result");
					writer.WriteStringValue(resultValue);
				}
			}
		}
	} // class SolridexBusinessContracts_PrometheusResponseData_StaticJsonSerializer
} // namespace Solridex.Support.Serialization
