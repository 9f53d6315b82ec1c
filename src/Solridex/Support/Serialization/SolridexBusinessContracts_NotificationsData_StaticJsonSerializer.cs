using System;
using System.Collections.Generic;
using System.Linq;
using Umbrella.Web.Serialization;
using Umbrella.Web.Serialization.Json;
using velneNex.Umbrella.Extensions;

// Generated: Do not modify!

namespace Solridex.Support.Serialization {
	/// <summary>
	/// Represents a Umbrella static serializer for <see cref="Solridex.Business.Contracts.NotificationsData"/>.
	/// </summary>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_NotificationsData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.NotificationsData> {
		/// <summary>
		/// Initializes a new instance of the <see cref="SolridexBusinessContracts_NotificationsData_StaticJsonSerializer"/> class.
		/// </summary>
		public SolridexBusinessContracts_NotificationsData_StaticJsonSerializer() : base(false) {}
		
		/// <summary>
		/// Gets the serializer instance.
		/// </summary>
		public new static IStaticSerializer<Solridex.Business.Contracts.NotificationsData> Instance {
			get { return _instance ?? (_instance = new SolridexBusinessContracts_NotificationsData_StaticJsonSerializer()); }
		}

		/// <summary>
		/// Deserializes a specific property.
		/// </summary>
		/// <param name="entity">The instance being deserialized.</param>
		/// <param name="propertyName">The name of a value that needs to be deserialized.</param>
		/// <param name="reader">The current reader.</param>
		/// <param name="overChar">Returns the last character read when it does not represent the end of the entity.</param>
		protected override void ReadProperty(Solridex.Business.Contracts.NotificationsData entity, string propertyName, JsonReader reader, out Char? overChar) {
			switch (_propertyMap.GetValueOrDefault(propertyName, -1)) {
				case 0: ReadFeedValue(entity, reader, out overChar); break;
					
				case 1: ReadHasMoreValue(entity, reader, out overChar); break;
					
				case 2: ReadUnreadValue(entity, reader, out overChar); break;
					
				case 3: ReadUnreadTotalValue(entity, reader, out overChar); break;
					
				case 4: ReadNextUrlValue(entity, reader, out overChar); break;
					
				case 5: ReadTotalValue(entity, reader, out overChar); break;
					
				case 6: ReadResponseMessageValue(entity, reader, out overChar); break;
					
				case 7: ReadCodeValue(entity, reader, out overChar); break;
					
				case 8: ReadErrorTypeValue(entity, reader, out overChar); break;
					
				case 9: ReadErrorCodeValue(entity, reader, out overChar); break;
					
				case 10: ReadErrorValue(entity, reader, out overChar); break;
					
				case 11: ReadResultValue(entity, reader, out overChar); break;
					
				default: reader.SkipItem(out overChar); break;
			}
		}

		private void ReadFeedValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (collectionType == JsonReaderExtension.CollectionType.SingleItem) {
				var target = new List<Solridex.Business.Contracts.FeedData>();
				
				Solridex.Business.Contracts.FeedData value = default(Solridex.Business.Contracts.FeedData);
				value = SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
				target.Add(value);
				entity.Feed = target.ToArray();
			} else if (collectionType == JsonReaderExtension.CollectionType.Collection) {
				var target = new List<Solridex.Business.Contracts.FeedData>();
				
				Solridex.Business.Contracts.FeedData value = default(Solridex.Business.Contracts.FeedData);
				while (reader.MoveToNextCollectionItem(ref overChar)) {
					value = SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
					target.Add(value);
				}
				entity.Feed = target.ToArray();
			}
		}

		private void ReadHasMoreValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.HasMore = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadUnreadValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.Unread = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadUnreadTotalValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.UnreadTotal = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadNextUrlValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadTotalValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.Total = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResponseMessageValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCodeValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorTypeValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorCodeValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResultValue(Solridex.Business.Contracts.NotificationsData entity, JsonReader reader, out Char? overChar) {
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		/// <summary>
		/// Serializes an entity instance.
		/// </summary>
		/// <param name="writer">A <see cref="T:Umbrella.Web.Serialization.Json.JsonWriter"/> that is used to write serialized data to a character array.</param>
		/// <param name="entity">The entity instance to serialize.</param>
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.NotificationsData entity) {
			if (entity == null) {
				writer.WriteNullValue();
				return;
			}
			
			using (var jsonObject = writer.OpenObject()) {
				var feed = entity.Feed;
				if (null != feed) {
					jsonObject.WritePropertyName("feed");
					writer.Write('[');
					var count = 0;
					foreach (var item in feed) {
						if (0 < count++) {
							writer.Write(',');
						}
						
						if (null == item) {
							writer.WriteNullValue();
						} else {
							SolridexBusinessContracts_FeedData_StaticJsonSerializer.Instance.Serialize(writer, item);
						}
					}
					writer.Write(']');
				}
				
				jsonObject.WritePropertyName("hasMore");
				writer.Write(entity.HasMore);
				
				jsonObject.WritePropertyName("unread");
				writer.Write((long)entity.Unread);
				
				jsonObject.WritePropertyName("unreadTotal");
				writer.Write((long)entity.UnreadTotal);
				
				var nextUrl = entity.NextUrl;
				if (null != nextUrl) {
					jsonObject.WritePropertyName("nextUrl");
					writer.WriteStringValue(nextUrl);
				}
				
				jsonObject.WritePropertyName("total");
				writer.Write((long)entity.Total);
				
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

		private static IStaticSerializer<Solridex.Business.Contracts.NotificationsData> _instance;
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(12, StringComparer.OrdinalIgnoreCase) {
			{"FEED", 0},
			{"HASMORE", 1},
			{"UNREAD", 2},
			{"UNREADTOTAL", 3},
			{"NEXTURL", 4},
			{"TOTAL", 5},
			{"MESSAGE", 6},
			{"CODE", 7},
			{"ERROR_TYPE", 8},
			{"ERROR_CODE", 9},
			{"ERROR", 10},
			{"RESULT", 11}
		};
	}
}
