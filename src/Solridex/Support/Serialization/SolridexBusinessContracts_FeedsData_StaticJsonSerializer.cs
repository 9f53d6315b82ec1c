using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;

namespace Solridex.Support.Serialization
{
	/// <summary>
	/// Container for static serialization/deserialization of Solridex.Business.Contracts.FeedsData
	/// </summary>
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_FeedsData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.FeedsData>
	{
#region consructors
		/// <summary>
		/// Initialize the static json serializer of FeedsData
		/// </summary>
		public SolridexBusinessContracts_FeedsData_StaticJsonSerializer() : 
				base(false)
		{
		}

#endregion
#region helper methods
		/// <summary>
		/// Our singleton for this serializer
		/// </summary>
		public static IStaticSerializer<Solridex.Business.Contracts.FeedsData> Instance
		{
			get {
				return _instance ?? (_instance = new SolridexBusinessContracts_FeedsData_StaticJsonSerializer());
			}
		}

		/// <summary>
		/// Reads a property
		/// </summary>
		protected override void ReadProperty(Solridex.Business.Contracts.FeedsData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch(_propertyMap.GetValueOrDefault(propertyName, (int)-1))
			{
				case (int)0:
					ReadFeedsValue(entity, reader, out overChar);
					break;
				case (int)1:
					ReadTotalValue(entity, reader, out overChar);
					break;
				case (int)2:
					ReadHasMoreValue(entity, reader, out overChar);
					break;
				case (int)3:
					ReadNextUrlValue(entity, reader, out overChar);
					break;
				case (int)4:
					ReadResponseMessageValue(entity, reader, out overChar);
					break;
				case (int)5:
					ReadCodeValue(entity, reader, out overChar);
					break;
				case (int)6:
					ReadErrorTypeValue(entity, reader, out overChar);
					break;
				case (int)7:
					ReadErrorCodeValue(entity, reader, out overChar);
					break;
				case (int)8:
					ReadErrorValue(entity, reader, out overChar);
					break;
            case (int)9:
					ReadResultValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}

		private void ReadFeedsValue(Solridex.Business.Contracts.FeedsData entity, JsonReader reader, out char? overChar)
		{
			var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			switch(collectionType)
			{
				case JsonReaderExtension.CollectionType.SingleItem:
					var list = new List<Solridex.Business.Contracts.FeedData>();
					Solridex.Business.Contracts.FeedData item = null;
					item = SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
					list.Add(item);
					entity.Feeds = list.ToArray();
					break;
				case JsonReaderExtension.CollectionType.Collection:
					var list2 = new List<Solridex.Business.Contracts.FeedData>();
					Solridex.Business.Contracts.FeedData item2 = null;
					while (reader.MoveToNextCollectionItem(ref overChar))
					{
						item2 = SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Deserialize(reader, overChar == null ? reader.ReadNonWhiteSpaceChar() : overChar.Value, out overChar);
						list2.Add(item2);
					}
					entity.Feeds = list2.ToArray();
					break;
			}
		}

        private void ReadTotalValue(Solridex.Business.Contracts.FeedsData entity, JsonReader reader, out char? overChar)
        {
            entity.Total = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadHasMoreValue(Solridex.Business.Contracts.FeedsData entity, JsonReader reader, out char? overChar)
        {
            entity.HasMore = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadNextUrlValue(Solridex.Business.Contracts.FeedsData entity, JsonReader reader, out char? overChar)
        {
            entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResponseMessageValue(Solridex.Business.Contracts.FeedsData entity, JsonReader reader, out char? overChar)
        {
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadCodeValue(Solridex.Business.Contracts.FeedsData entity, JsonReader reader, out char? overChar)
        {
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorTypeValue(Solridex.Business.Contracts.FeedsData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorCodeValue(Solridex.Business.Contracts.FeedsData entity, JsonReader reader, out char? overChar)
        {
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadErrorValue(Solridex.Business.Contracts.FeedsData entity, JsonReader reader, out char? overChar)
        {
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
        }

        private void ReadResultValue(Solridex.Business.Contracts.FeedsData entity, JsonReader reader, out char? overChar)
        {
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
        }


		/// <summary>
		/// Serializes the FeedsData by forwarding the call to the serializer
		/// </summary>
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.FeedsData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var obj = writer.OpenObject())
			{
				var feeds = entity.Feeds;
				if (feeds != null)
				{
					obj.WritePropertyName("feed");
					writer.Write('[');
					var enumerator = feeds.GetEnumerator();
					if (enumerator.MoveNext())
					{
						var item = (Solridex.Business.Contracts.FeedData)enumerator.Current;
						if (item == null)
						{
							writer.WriteNullValue();
						}
						else
						{
							SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Serialize(writer, item);
						}
					}

					while (enumerator.MoveNext())
					{
						writer.Write(',');
						var data = (Solridex.Business.Contracts.FeedData)enumerator.Current;
						if (data == null)
						{
							writer.WriteNullValue();
							continue;
						}

						SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Serialize(writer, data);
					}
					writer.Write(']');
				}
				obj.WritePropertyName("total");
				writer.Write(entity.Total);
				obj.WritePropertyName("has_more");
				writer.Write(entity.HasMore);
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
		static IStaticSerializer<Solridex.Business.Contracts.FeedsData> _instance = null;



		static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(10, StringComparer.OrdinalIgnoreCase)
			{
				{ "FEED", (int)0 },
				{ "TOTAL", (int)1 },
				{ "HAS_MORE", (int)2 },
				{ "NEXTURL", (int)3 },
				{ "MESSAGE", (int)4 },
				{ "CODE", (int)5 },
				{ "ERROR_TYPE", (int)6 },
				{ "ERROR_CODE", (int)7 },
				{ "ERROR", (int)8 },
				{ "RESULT", (int)9 }
			};

#endregion
	}
}
