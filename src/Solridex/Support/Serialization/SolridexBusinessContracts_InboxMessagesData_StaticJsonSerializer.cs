using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;

namespace Solridex.Support.Serialization
{
	/// <summary>
	/// Container for static serialization/deserialization of Solridex.Business.Contracts.InboxMessagesData
	/// </summary>
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_InboxMessagesData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.InboxMessagesData>
	{
#region consructors
		/// <summary>
		/// Initialize the static json serializer of InboxMessagesData
		/// </summary>
		public SolridexBusinessContracts_InboxMessagesData_StaticJsonSerializer() : 
				base(false)
		{
		}

#endregion
#region helper methods
		/// <summary>
		/// Our singleton for this serializer
		/// </summary>
		public static IStaticSerializer<Solridex.Business.Contracts.InboxMessagesData> Instance
		{
			get {
				return _instance ?? (_instance = new SolridexBusinessContracts_InboxMessagesData_StaticJsonSerializer());
			}
		}

		/// <summary>
		/// Reads a property
		/// </summary>
		protected override void ReadProperty(Solridex.Business.Contracts.InboxMessagesData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch(_propertyMap.GetValueOrDefault(propertyName, (int)-1))
			{
				case (int)0:
					ReadThreadsValue(entity, reader, out overChar);
					break;
				case (int)1:
					ReadTotalValue(entity, reader, out overChar);
					break;
				case (int)2:
					ReadNextUrlValue(entity, reader, out overChar);
					break;
				case (int)3:
					ReadResponseMessageValue(entity, reader, out overChar);
					break;
				case (int)4:
					ReadCodeValue(entity, reader, out overChar);
					break;
				case (int)5:
					ReadErrorTypeValue(entity, reader, out overChar);
					break;
				case (int)6:
					ReadErrorCodeValue(entity, reader, out overChar);
					break;
				case (int)7:
					ReadErrorValue(entity, reader, out overChar);
					break;
            case (int)8:
					ReadResultValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}

		private void ReadThreadsValue(Solridex.Business.Contracts.InboxMessagesData entity, JsonReader reader, out char? overChar)
		{
			var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			switch(collectionType)
			{
				case JsonReaderExtension.CollectionType.SingleItem:
					var list = new List<Solridex.Business.Contracts.InboxMessageData>();
					Solridex.Business.Contracts.InboxMessageData item = null;
					item = SolridexBusinessContracts_InboxMessageData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
					list.Add(item);
					entity.Threads = list.ToArray();
					break;
				case JsonReaderExtension.CollectionType.Collection:
					var list2 = new List<Solridex.Business.Contracts.InboxMessageData>();
					Solridex.Business.Contracts.InboxMessageData item2 = null;
					while (reader.MoveToNextCollectionItem(ref overChar))
					{
						item2 = SolridexBusinessContracts_InboxMessageData_StaticJsonSerializer.Instance.Deserialize(reader, overChar == null ? reader.ReadNonWhiteSpaceChar() : overChar.Value, out overChar);
						list2.Add(item2);
					}
					entity.Threads = list2.ToArray();
					break;
			}
		}

        private void ReadTotalValue(Solridex.Business.Contracts.InboxMessagesData entity, JsonReader reader, out char? overChar)
        {
            entity.Total = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadNextUrlValue(Solridex.Business.Contracts.InboxMessagesData entity, JsonReader reader, out char? overChar)
        {
            entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResponseMessageValue(Solridex.Business.Contracts.InboxMessagesData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCodeValue(Solridex.Business.Contracts.InboxMessagesData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorTypeValue(Solridex.Business.Contracts.InboxMessagesData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorCodeValue(Solridex.Business.Contracts.InboxMessagesData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorValue(Solridex.Business.Contracts.InboxMessagesData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResultValue(Solridex.Business.Contracts.InboxMessagesData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }


		/// <summary>
		/// Serializes the InboxMessagesData by forwarding the call to the serializer
		/// </summary>
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.InboxMessagesData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var obj = writer.OpenObject())
			{
				var threads = entity.Threads;
				if (threads != null)
				{
					obj.WritePropertyName("threads");
					writer.Write('[');
					var enumerator = threads.GetEnumerator();
					if (enumerator.MoveNext())
					{
						var item = (Solridex.Business.Contracts.InboxMessageData)enumerator.Current;
						if (item == null)
						{
							writer.WriteNullValue();
						}
						else
						{
							SolridexBusinessContracts_InboxMessageData_StaticJsonSerializer.Instance.Serialize(writer, item);
						}
					}

					while (enumerator.MoveNext())
					{
						writer.Write(',');
						var data = (Solridex.Business.Contracts.InboxMessageData)enumerator.Current;
						if (data == null)
						{
							writer.WriteNullValue();
							continue;
						}

						SolridexBusinessContracts_InboxMessageData_StaticJsonSerializer.Instance.Serialize(writer, data);
					}
					writer.Write(']');
				}
				obj.WritePropertyName("total");
				writer.Write(entity.Total);
				var valueNextUrl = entity.NextUrl;
				if (valueNextUrl != null)
				{
					obj.WritePropertyName("nextUrl");
					writer.WriteStringValue(valueNextUrl);
				}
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
		static IStaticSerializer<Solridex.Business.Contracts.InboxMessagesData> _instance = null;



		static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(9, StringComparer.OrdinalIgnoreCase)
			{
				{ "THREADS", (int)0 },
				{ "TOTAL", (int)1 },
				{ "NEXTURL", (int)2 },
				{ "MESSAGE", (int)3 },
				{ "CODE", (int)4 },
				{ "ERROR_TYPE", (int)5 },
				{ "ERROR_CODE", (int)6 },
				{ "ERROR", (int)7 },
				{ "RESULT", (int)8 }
			};

#endregion
	}
}
