using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_LogoutData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.LogoutData>
	{
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(6, StringComparer.OrdinalIgnoreCase)
		{
		{ "MESSAGE", 0 },  { "CODE", 1 },  { "ERROR_TYPE", 2 },  { "ERROR_CODE", 3 },  { "ERROR", 4 },  { "RESULT", 5 }};
		
		private static IStaticSerializer<global::Solridex.Business.Contracts.LogoutData> _instance = null;
		public SolridexBusinessContracts_LogoutData_StaticJsonSerializer() : base(false)
		{
		}
		
		public static IStaticSerializer<global::Solridex.Business.Contracts.LogoutData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_LogoutData_StaticJsonSerializer()); }
		}
        
		protected override void ReadProperty(global::Solridex.Business.Contracts.LogoutData entity, string propertyName, JsonReader reader, out char? overChar)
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
		
		#region ReadProperty Methods
		private void ReadResponseMessageValue(global::Solridex.Business.Contracts.LogoutData entity, JsonReader reader, out char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadCodeValue(global::Solridex.Business.Contracts.LogoutData entity, JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadErrorTypeValue(global::Solridex.Business.Contracts.LogoutData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadErrorCodeValue(global::Solridex.Business.Contracts.LogoutData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadErrorValue(global::Solridex.Business.Contracts.LogoutData entity, JsonReader reader, out char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadResultValue(global::Solridex.Business.Contracts.LogoutData entity, JsonReader reader, out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
        #endregion
        
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.LogoutData entity)
		{
			if (entity == null)
			{
			    writer.WriteNullValue();
			    return;
			}
			
			using (var wrappedObject = writer.OpenObject())
			{
			    global::Solridex.Business.Contracts.ResponseMessageBase responseMessageToSerialize = entity.ResponseMessage;
			    if (responseMessageToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("message");
			        SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessageToSerialize);
			    }
			    global::System.Int32? codeTemp = entity.Code;
			    if (codeTemp != null)
			    {
			        wrappedObject.WritePropertyName("code");
			        writer.Write(codeTemp.Value);
			    }
			    global::System.String errorTypeTemp = entity.ErrorType;
			    if (errorTypeTemp != null)
			    {
			        global::System.String errorTypeToSerialize = errorTypeTemp;
			        if (errorTypeToSerialize != null)
			        {
			            wrappedObject.WritePropertyName("error_type");
			            writer.WriteStringValue(errorTypeToSerialize);
			        }
			    }
			    global::System.Int32? errorCodeTemp = entity.ErrorCode;
			    if (errorCodeTemp != null)
			    {
			        wrappedObject.WritePropertyName("error_code");
			        writer.Write(errorCodeTemp.Value);
			    }
			    global::Solridex.Business.Contracts.ResponseErrorData errorToSerialize = entity.Error;
			    if (errorToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("error");
			        SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, errorToSerialize);
			    }
			    global::System.String resultToSerialize = entity.Result;
			    if (resultToSerialize != null)
			    {
			        wrappedObject.WritePropertyName("result");
			        writer.WriteStringValue(resultToSerialize);
			    }
			
			}
		}
	}
}
