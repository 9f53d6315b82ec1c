using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;

namespace Solridex.Support.Serialization
{
	/// <summary>
	/// Container for static serialization/deserialization of Solridex.Business.Contracts.FollowPeopleResultData
	/// </summary>
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_FollowPeopleResultData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.FollowPeopleResultData>
	{
#region consructors
		/// <summary>
		/// Initialize the static json serializer of FollowPeopleResultData
		/// </summary>
		public SolridexBusinessContracts_FollowPeopleResultData_StaticJsonSerializer() : 
				base(false)
		{
		}

#endregion
#region helper methods
		/// <summary>
		/// Our singleton for this serializer
		/// </summary>
		public static IStaticSerializer<Solridex.Business.Contracts.FollowPeopleResultData> Instance
		{
			get {
				return _instance ?? (_instance = new SolridexBusinessContracts_FollowPeopleResultData_StaticJsonSerializer());
			}
		}

		/// <summary>
		/// Reads a property
		/// </summary>
		protected override void ReadProperty(Solridex.Business.Contracts.FollowPeopleResultData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch(_propertyMap.GetValueOrDefault(propertyName, (int)-1))
			{
				case (int)0:
					ReadResponseMessageValue(entity, reader, out overChar);
					break;
				case (int)1:
					ReadCodeValue(entity, reader, out overChar);
					break;
				case (int)2:
					ReadErrorTypeValue(entity, reader, out overChar);
					break;
				case (int)3:
					ReadErrorCodeValue(entity, reader, out overChar);
					break;
				case (int)4:
					ReadErrorValue(entity, reader, out overChar);
					break;
				case (int)5:
					ReadResultValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}

		private void ReadResponseMessageValue(Solridex.Business.Contracts.FollowPeopleResultData entity, JsonReader reader, out char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCodeValue(Solridex.Business.Contracts.FollowPeopleResultData entity, JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorTypeValue(Solridex.Business.Contracts.FollowPeopleResultData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorCodeValue(Solridex.Business.Contracts.FollowPeopleResultData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorValue(Solridex.Business.Contracts.FollowPeopleResultData entity, JsonReader reader, out char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResultValue(Solridex.Business.Contracts.FollowPeopleResultData entity, JsonReader reader, out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}


		/// <summary>
		/// Serializes the FollowPeopleResultData by forwarding the call to the serializer
		/// </summary>
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.FollowPeopleResultData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var obj = writer.OpenObject())
			{
				var valueResponseMessage = entity.ResponseMessage;
				if (valueResponseMessage != null)
				{
					obj.WritePropertyName("message");
					SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, valueResponseMessage);
				}
				var valueCode = entity.Code;
				if (valueCode != null)
				{
					obj.WritePropertyName("code");
					writer.Write(valueCode.Value);
				}
				var valueErrorType = entity.ErrorType;
				if (valueErrorType != null)
				{
					obj.WritePropertyName("error_type");
					writer.WriteStringValue(valueErrorType);
				}
				var valueErrorCode = entity.ErrorCode;
				if (valueErrorCode != null)
				{
					obj.WritePropertyName("error_code");
					writer.Write(valueErrorCode.Value);
				}
				var valueError = entity.Error;
				if (valueError != null)
				{
					obj.WritePropertyName("error");
					SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, valueError);
				}
				var valueResult = entity.Result;
				if (valueResult != null)
				{
					obj.WritePropertyName("result");
					writer.WriteStringValue(valueResult);
				}
			}
		}

#endregion
#region instance fields
		static IStaticSerializer<Solridex.Business.Contracts.FollowPeopleResultData> _instance = null;



		static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(6, StringComparer.OrdinalIgnoreCase)
			{
				{ "MESSAGE", (int)0 },
				{ "CODE", (int)1 },
				{ "ERROR_TYPE", (int)2 },
				{ "ERROR_CODE", (int)3 },
				{ "ERROR", (int)4 },
				{ "RESULT", (int)5 }
			};

#endregion
	}
}
