using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_ResponseErrorData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.ResponseErrorData>
	{
		public SolridexBusinessContracts_ResponseErrorData_StaticJsonSerializer() : base(false)
		{
		}

		private static IStaticSerializer<Solridex.Business.Contracts.ResponseErrorData> _instance = null;
		private static readonly Dictionary<string, Int32> _propertyMap = new Dictionary<string, Int32>(4, StringComparer.OrdinalIgnoreCase) {
			{"MESSAGE", 0},
			{"CODE", 1},
			{"ERROR_TYPE", 2},
			{"ERROR_CODE", 3}
		};
		public static IStaticSerializer<Solridex.Business.Contracts.ResponseErrorData> Instance
		{
			get
			{
				return _instance ?? (_instance = new SolridexBusinessContracts_ResponseErrorData_StaticJsonSerializer());
			}
		}
		protected override void ReadProperty( Solridex.Business.Contracts.ResponseErrorData entity, string propertyName, JsonReader reader, out Char? overChar)
		{
			Int32 index0;
			index0 = _propertyMap.GetValueOrDefault(propertyName, -1); switch (index0)
			{
				case 0: ReadMessageValue( entity, reader, out overChar); return;
				case 1: ReadCodeValue( entity, reader, out overChar); return;
				case 2: ReadErrorTypeValue( entity, reader, out overChar); return;
				case 3: ReadErrorCodeValue( entity, reader, out overChar); return;
				default: reader.SkipItem(out overChar); return;
			}
		}

		private void ReadMessageValue(Solridex.Business.Contracts.ResponseErrorData entity, JsonReader reader, out Char? overChar)
		{
			entity.Message = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCodeValue(Solridex.Business.Contracts.ResponseErrorData entity, JsonReader reader, out Char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorTypeValue(Solridex.Business.Contracts.ResponseErrorData entity, JsonReader reader, out Char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorCodeValue(Solridex.Business.Contracts.ResponseErrorData entity, JsonReader reader, out Char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.ResponseErrorData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}
			using (var objectWriter = writer.OpenObject())
			{
				var Message = entity.Message;
				if (Message != null)
				{
					objectWriter.WritePropertyName("message");
					writer.WriteStringValue(Message);
				}
				var Code = entity.Code;
				if (Code.HasValue)
				{
					objectWriter.WritePropertyName("code");
					writer.Write(Code.Value);
				}
				var ErrorType = entity.ErrorType;
				if (ErrorType != null)
				{
					objectWriter.WritePropertyName("error_type");
					writer.WriteStringValue(ErrorType);
				}
				var ErrorCode = entity.ErrorCode;
				if (ErrorCode.HasValue)
				{
					objectWriter.WritePropertyName("error_code");
					writer.Write(ErrorCode.Value);
				}
			}
		}
	}
}
