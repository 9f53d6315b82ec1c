using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella;
using Umbrella.Web;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;
namespace Solridex.Support.Serialization
{
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_ErrorResponseData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.ErrorResponseData>
	{
		public SolridexBusinessContracts_ErrorResponseData_StaticJsonSerializer() : base(false)
		{
		}
		
		private static IStaticSerializer<Solridex.Business.Contracts.ErrorResponseData> _instance = null;
		public static IStaticSerializer<Solridex.Business.Contracts.ErrorResponseData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_ErrorResponseData_StaticJsonSerializer()); }
		}
		
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(6, StringComparer.OrdinalIgnoreCase)
		{
			{"MESSAGE", 0},
			{"CODE", 1},
			{"ERROR_TYPE", 2},
			{"ERROR_CODE", 3},
			{"ERROR", 4},
			{"RESULT", 5},
		};
		protected override void ReadProperty(Solridex.Business.Contracts.ErrorResponseData entity, string propertyName, JsonReader reader, out char? overChar)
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
		private void ReadResponseMessageValue(Solridex.Business.Contracts.ErrorResponseData entity, JsonReader reader, out char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadCodeValue(Solridex.Business.Contracts.ErrorResponseData entity, JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadErrorTypeValue(Solridex.Business.Contracts.ErrorResponseData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadErrorCodeValue(Solridex.Business.Contracts.ErrorResponseData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadErrorValue(Solridex.Business.Contracts.ErrorResponseData entity, JsonReader reader, out char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadResultValue(Solridex.Business.Contracts.ErrorResponseData entity, JsonReader reader, out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.ErrorResponseData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}
			using (var obj = writer.OpenObject())
			{
				var resp = entity.ResponseMessage;
				if (resp != null)
				{
					obj.WritePropertyName("message");
					SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, resp);
				}
				var co = entity.Code;
				if (co != null)
				{
					obj.WritePropertyName("code");
					writer.Write(co.Value);
				}
				var errT = entity.ErrorType;
				if (errT != null)
				{
					obj.WritePropertyName("error_type");
					writer.WriteStringValue(errT);
				}
				var errCode = entity.ErrorCode;
				if (errCode != null)
				{
					obj.WritePropertyName("error_code");
					writer.Write(errCode.Value);
				}
				var err = entity.Error;
				if (err != null)
				{
					obj.WritePropertyName("error");
					SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, err);
				}
				var res = entity.Result;
				if (res != null)
				{
					obj.WritePropertyName("result");
					writer.WriteStringValue(res);
				}
			}
		}
	}
}
