namespace Solridex.Support.Serialization
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using velneNex.Umbrella.Extensions;
	using Umbrella.Web.Serialization.Json;
	using Solridex.Business.Contracts;
	
	
	/// <summary>
	/// Provides static serialization functionality for the <see cref="Solridex.Business.Contracts.LibraryResponseData"/> class.
	/// </summary>
	/// <remarks>
	/// Do not modify the contents of this class.  To make changes, modify the original template or the JSON schema, then regenerate this class.
	/// </remarks>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_LibraryResponseData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.LibraryResponseData>
	{
		/// <summary>
		/// Constructs new instances of the <see cref="SolridexBusinessContracts_LibraryResponseData_StaticJsonSerializer"/> class.
		/// </summary>
		public SolridexBusinessContracts_LibraryResponseData_StaticJsonSerializer() : 
				base(false)
		{
		}
		
		/// <summary>
		/// A statically-cached instance of the serializer.
		/// </summary>
		private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.LibraryResponseData> _instance = null;
		
		/// <summary>
		/// Returns a statically-cached instance of the serializer.
		/// </summary>
		public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.LibraryResponseData> Instance
		{
			get
			{
				return _instance ?? (_instance = new SolridexBusinessContracts_LibraryResponseData_StaticJsonSerializer());
			}
		}
		
		/// <summary>
		/// Reads a property from the specified stream into the given entity instance.
		/// </summary>
		protected override void ReadProperty(Solridex.Business.Contracts.LibraryResponseData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadStoriesInLibraryValue(entity, reader, out overChar);
					return;
				case 1:
					ReadNumberOfStoriesInLibraryValue(entity, reader, out overChar);
					return;
				case 2:
					ReadLastSyncTimestampValue(entity, reader, out overChar);
					return;
				case 3:
					ReadNextUrlValue(entity, reader, out overChar);
					return;
				case 4:
					ReadResponseMessageValue(entity, reader, out overChar);
					return;
				case 5:
					ReadCodeValue(entity, reader, out overChar);
					return;
				case 6:
					ReadErrorTypeValue(entity, reader, out overChar);
					return;
				case 7:
					ReadErrorCodeValue(entity, reader, out overChar);
					return;
				case 8:
					ReadErrorValue(entity, reader, out overChar);
					return;
				case 9:
					ReadResultValue(entity, reader, out overChar);
					return;
				default:
					reader.SkipItem(out overChar);
					return;
			}
		}
		
		private void ReadStoriesInLibraryValue(Solridex.Business.Contracts.LibraryResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			var type = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (type == Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)
			{
				var list = new System.Collections.Generic.List<Solridex.Business.Contracts.StoryData>();
				var item = default(Solridex.Business.Contracts.StoryData);
				item = SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
				list.Add(item);
				entity.StoriesInLibrary = list.ToArray();
			}
			else if (type == Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)
			{
				var list = new System.Collections.Generic.List<Solridex.Business.Contracts.StoryData>();
				var item = default(Solridex.Business.Contracts.StoryData);
				while (reader.MoveToNextCollectionItem(ref overChar))
				{
					item = SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
					list.Add(item);
				}
				
				entity.StoriesInLibrary = list.ToArray();
			}
		}
		
		private void ReadNumberOfStoriesInLibraryValue(Solridex.Business.Contracts.LibraryResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.NumberOfStoriesInLibrary = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadLastSyncTimestampValue(Solridex.Business.Contracts.LibraryResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.LastSyncTimestamp = reader.ReadLong(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadNextUrlValue(Solridex.Business.Contracts.LibraryResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadResponseMessageValue(Solridex.Business.Contracts.LibraryResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadCodeValue(Solridex.Business.Contracts.LibraryResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadErrorTypeValue(Solridex.Business.Contracts.LibraryResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadErrorCodeValue(Solridex.Business.Contracts.LibraryResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadErrorValue(Solridex.Business.Contracts.LibraryResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadResultValue(Solridex.Business.Contracts.LibraryResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		/// <summary>
		/// Serializes the contents of the given entity instance to the specified stream.
		/// </summary>
		/// <param name="writer">The <see cref="Umbrella.Web.Serialization.Json.JsonWriter"/> to which the serialized JSON should be written.</param>
		/// <param name="entity">The object to serialize.</param>
		protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.LibraryResponseData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}
			
			using (var objectWriter = writer.OpenObject())
			{
				var storiesInLibraryInternalValue = entity.StoriesInLibrary;
				if (storiesInLibraryInternalValue != null)
				{
					objectWriter.WritePropertyName("stories");
					writer.Write('[');
					var isFirstItem = true;
					foreach (var item in storiesInLibraryInternalValue)
					{
						if (!isFirstItem)
						{
							writer.Write(',');
						}
						
						isFirstItem = false;
						if (item == null)
						{
							writer.WriteNullValue();
						}
						else
						{
							SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Serialize(writer, item);
						}
					}
					
					writer.Write(']');
				}
				
				objectWriter.WritePropertyName("total");
				writer.Write(entity.NumberOfStoriesInLibrary);
				objectWriter.WritePropertyName("last_sync_timestamp");
				writer.Write(entity.LastSyncTimestamp);
				var nextUrlInternalValue = entity.NextUrl;
				if (nextUrlInternalValue != null)
				{
					objectWriter.WritePropertyName("nextUrl");
					writer.WriteStringValue(nextUrlInternalValue);
				}
				
				var responseMessageInternalValue = entity.ResponseMessage;
				if (responseMessageInternalValue != null)
				{
					objectWriter.WritePropertyName("message");
					SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessageInternalValue);
				}
				
				var codeInternalValue = entity.Code;
				if (codeInternalValue.HasValue)
				{
					objectWriter.WritePropertyName("code");
					writer.Write(codeInternalValue.Value);
				}
				
				var errorTypeInternalValue = entity.ErrorType;
				if (errorTypeInternalValue != null)
				{
					objectWriter.WritePropertyName("error_type");
					writer.WriteStringValue(errorTypeInternalValue);
				}
				
				var errorCodeInternalValue = entity.ErrorCode;
				if (errorCodeInternalValue.HasValue)
				{
					objectWriter.WritePropertyName("error_code");
					writer.Write(errorCodeInternalValue.Value);
				}
				
				var errorInternalValue = entity.Error;
				if (errorInternalValue != null)
				{
					objectWriter.WritePropertyName("error");
					SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, errorInternalValue);
				}
				
				var resultInternalValue = entity.Result;
				if (resultInternalValue != null)
				{
					objectWriter.WritePropertyName("result");
					writer.WriteStringValue(resultInternalValue);
				}
				
			}
		}
		
		/// <summary>
		/// A static map used to quickly find properties
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(10, StringComparer.OrdinalIgnoreCase)
		{
			{ "STORIES", 0 },
			{ "TOTAL", 1 },
			{ "LAST_SYNC_TIMESTAMP", 2 },
			{ "NEXTURL", 3 },
			{ "MESSAGE", 4 },
			{ "CODE", 5 },
			{ "ERROR_TYPE", 6 },
			{ "ERROR_CODE", 7 },
			{ "ERROR", 8 },
			{ "RESULT", 9 },
		};
	}
}
