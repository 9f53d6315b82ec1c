namespace Solridex.Support.Serialization
{
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using velneNex.Umbrella.Extensions;
	using Umbrella.Web.Serialization.Json;
	using Solridex.Business.Contracts;

	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_DeleteArchivedStoriesResponseData_StaticJsonSerializer : global::Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData>
	{
		/// <summary>
		///Initializes the <see cref="SolridexBusinessContracts_DeleteArchivedStoriesResponseData_StaticJsonSerializer"/> class.
		///</summary>
		public  SolridexBusinessContracts_DeleteArchivedStoriesResponseData_StaticJsonSerializer()
			: base(false)
		{
		}

		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData> Instance
		{
			get
			{
				return _instance ?? (_instance = new SolridexBusinessContracts_DeleteArchivedStoriesResponseData_StaticJsonSerializer());
			}
		}

		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData> _instance = null;

		/// <param name="entity">The entity.</param>
		/// <param name="propertyName">Name of the property.</param>
		/// <param name="reader">The reader.</param>
		/// <param name="overChar">The over char.</param>
		protected override void ReadProperty(
			global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData entity,
			string propertyName,
			global::Umbrella.Web.Serialization.Json.JsonReader reader,
			out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
			case 0: // results
				ReadResultsValue(entity, reader, out overChar);
				break;
			case 1: // message
				ReadResponseMessageValue(entity, reader, out overChar);
				break;
			case 2: // code
				ReadCodeValue(entity, reader, out overChar);
				break;
			case 3: // error_type
				ReadErrorTypeValue(entity, reader, out overChar);
				break;
			case 4: // error_code
				ReadErrorCodeValue(entity, reader, out overChar);
				break;
			case 5: // error
				ReadErrorValue(entity, reader, out overChar);
				break;
			case 6: // result
				ReadResultValue(entity, reader, out overChar);
				break;
			default:
				reader.SkipItem(out overChar);
				break;
			}
		}

		private void ReadResultsValue(
			global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData entity,
			global::Umbrella.Web.Serialization.Json.JsonReader reader,
			out char? overChar)
		{
			entity.Results = global::Solridex.Support.Serialization.SolridexBusinessContracts_DeleteArchivedStoriesResultsData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResponseMessageValue(
			global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData entity,
			global::Umbrella.Web.Serialization.Json.JsonReader reader,
			out char? overChar)
		{
			entity.ResponseMessage = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCodeValue(
			global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData entity,
			global::Umbrella.Web.Serialization.Json.JsonReader reader,
			out char? overChar)
		{
			entity.Code = global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadNullableInteger(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorTypeValue(
			global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData entity,
			global::Umbrella.Web.Serialization.Json.JsonReader reader,
			out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorCodeValue(
			global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData entity,
			global::Umbrella.Web.Serialization.Json.JsonReader reader,
			out char? overChar)
		{
			entity.ErrorCode = global::Umbrella.Web.Serialization.Json.JsonReaderExtension.ReadNullableInteger(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorValue(
			global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData entity,
			global::Umbrella.Web.Serialization.Json.JsonReader reader,
			out char? overChar)
		{
			entity.Error = global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResultValue(
			global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData entity,
			global::Umbrella.Web.Serialization.Json.JsonReader reader,
			out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private static readonly Dictionary<string, int> _propertyMap
			= new Dictionary<string, int>(7, StringComparer.OrdinalIgnoreCase)
			{
				{ "RESULTS", 0 },
				{ "MESSAGE", 1 },
				{ "CODE", 2 },
				{ "ERROR_TYPE", 3 },
				{ "ERROR_CODE", 4 },
				{ "ERROR", 5 },
				{ "RESULT", 6 },
			};

		/// <param name="writer">The writer.</param>
		/// <param name="entity">The entity.</param>
		protected override void SerializeCore(
			JsonWriter writer,
			global::Solridex.Business.Contracts.DeleteArchivedStoriesResponseData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var objectWriter = writer.OpenObject())
			{
				var results = entity.Results;

				if (results != null)
				{
					objectWriter.WritePropertyName("results");
					global::Solridex.Support.Serialization.SolridexBusinessContracts_DeleteArchivedStoriesResultsData_StaticJsonSerializer.Instance.Serialize(writer, results);
				}

				var message = entity.ResponseMessage;

				if (message != null)
				{
					objectWriter.WritePropertyName("message");
					global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, message);
				}

				var code = entity.Code;

				if (code.HasValue)
				{
					objectWriter.WritePropertyName("code");
					writer.Write((long)code.Value);
				}

				var errorType = entity.ErrorType;

				if (errorType != null)
				{
					objectWriter.WritePropertyName("error_type");
					writer.WriteStringValue(errorType);
				}

				var errorCode = entity.ErrorCode;

				if (errorCode.HasValue)
				{
					objectWriter.WritePropertyName("error_code");
					writer.Write((long)errorCode.Value);
				}

				var error = entity.Error;

				if (error != null)
				{
					objectWriter.WritePropertyName("error");
					global::Solridex.Support.Serialization.SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, error);
				}

				var result = entity.Result;

				if (result != null)
				{
					objectWriter.WritePropertyName("result");
					writer.WriteStringValue(result);
				}
			}
		}
	}
}
