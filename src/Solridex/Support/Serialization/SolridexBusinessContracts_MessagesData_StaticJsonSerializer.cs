namespace Solridex.Support.Serialization
{
	using Solridex.Business.Contracts;
    using Umbrella.Web.Serialization.Json;
	using velneNex.Umbrella.Extensions;
	using System;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	
	/// <summary>
	/// Provides a method of static serialization for the <see cref="MessagesData" /> component.
	/// </summary>
	[GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_MessagesData_StaticJsonSerializer
		: StaticJsonSerializerBase<MessagesData>
    {
		static IStaticSerializer<MessagesData> _instance = null;
		static readonly Dictionary<string, int> _propertyMap
			= new Dictionary<string, int>(10, StringComparer.OrdinalIgnoreCase)
			{
				{ "ISACTIVE", 0 },
				{ "MESSAGES", 1 },
				{ "TOTAL", 2 },
				{ "NEXTURL", 3 },
				{ "MESSAGE", 4 },
				{ "CODE", 5 },
				{ "ERROR_TYPE", 6 },
				{ "ERROR_CODE", 7 },
				{ "ERROR", 8 },
				{ "RESULT", 9 }
			};
		
		/// <summary>
		/// Initializes a new instance of the static serializer for type <see cref="MessagesData" />.
		/// </summary>
		public SolridexBusinessContracts_MessagesData_StaticJsonSerializer()
			: base(false)
		{
		}
		
		/// <summary>
		/// Gets the singleton instance of the serializer.
		/// </summary>
		public static IStaticSerializer<MessagesData> Instance
		{
			get { return (_instance ?? (_instance = new SolridexBusinessContracts_MessagesData_StaticJsonSerializer())); }
		}

		/// <summary>
		/// Reads and sets a property on the <see cref="MessagesData" /> entity while deserializing.
		/// </summary>
		/// <param name="entity">The entity instance on which to set the properties.</param>
		/// <param name="propertyName">The name of the property to set.</param>
		/// <param name="reader">The <see cref="JsonReader" /> from which the property values should be read.</param>
		/// <param name="overChar">The character optionally provided to the method as an optimization necessity when iterating multiple calls to the reader.</param>
		protected override void ReadProperty(MessagesData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadIsActiveValue(entity, reader, out overChar);
					break;
				
				case 1:
					ReadMessagesValue(entity, reader, out overChar);
					break;
				
				case 2:
					ReadTotalValue(entity, reader, out overChar);
					break;
				
				case 3:
					ReadNextUrlValue(entity, reader, out overChar);
					break;
				
				case 4:
					ReadResponseMessageValue(entity, reader, out overChar);
					break;
				
				case 5:
					ReadCodeValue(entity, reader, out overChar);
					break;
				
				case 6:
					ReadErrorTypeValue(entity, reader, out overChar);
					break;
				
				case 7:
					ReadErrorCodeValue(entity, reader, out overChar);
					break;
				
				case 8:
					ReadErrorValue(entity, reader, out overChar);
					break;
				
				case 9:
					ReadResultValue(entity, reader, out overChar);
					break;
				
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
		
		void ReadIsActiveValue(MessagesData entity, JsonReader reader, out char? overChar)
		{
			entity.IsActive = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadMessagesValue(MessagesData entity, JsonReader reader, out char? overChar)
		{
			var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			
			if (collectionType == JsonReaderExtension.CollectionType.SingleItem)
			{
				var entity_list = new List<MessageData>();
				MessageData entity_item = null;
			
				entity_item = SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
				entity_list.Add(entity_item);

				entity.Messages = entity_list.ToArray();
			}
			else if (collectionType == JsonReaderExtension.CollectionType.Collection)
			{
				var entity_list = new List<MessageData>();
				MessageData entity_item = null;
			
				while (reader.MoveToNextCollectionItem(ref overChar))
				{
					entity_item = SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
					entity_list.Add(entity_item);
				}

				entity.Messages = entity_list.ToArray();
			}
		}
		
		void ReadTotalValue(MessagesData entity, JsonReader reader, out char? overChar)
		{
			entity.Total = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadNextUrlValue(MessagesData entity, JsonReader reader, out char? overChar)
		{
			entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadResponseMessageValue(MessagesData entity, JsonReader reader, out char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadCodeValue(MessagesData entity, JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadErrorTypeValue(MessagesData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadErrorCodeValue(MessagesData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadErrorValue(MessagesData entity, JsonReader reader, out char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadResultValue(MessagesData entity, JsonReader reader, out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		/// <summary>
		/// Provides the core serialization method for the underlying <see cref="MessagesData" /> type.
		/// </summary>
		/// <param name="writer">The <see cref="JsonWriter" /> to which the entity should be serialized.</param>
		/// <param name="entity">The entity instance to serialize.</param>
		protected override void SerializeCore(JsonWriter writer, MessagesData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var obj = writer.OpenObject())
			{
				obj.WritePropertyName("isActive");
				writer.Write(entity.IsActive);
				
				var messagesTemp =  entity.Messages;
				
				if (messagesTemp != null)
				{
					obj.WritePropertyName("messages");
					writer.Write('[');
					var messagesTempEnum =  messagesTemp.GetEnumerator();
					if (messagesTempEnum.MoveNext())
					{
						var itemTemp = (MessageData)(messagesTempEnum.Current);
						
						if (itemTemp == null)
							writer.WriteNullValue();
						else
							SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Serialize(writer, itemTemp);
						while (messagesTempEnum.MoveNext())
						{
							writer.Write(',');
							
							itemTemp = (MessageData)(messagesTempEnum.Current);
						
							if (itemTemp == null)
								writer.WriteNullValue();
							else
								SolridexBusinessContracts_MessageData_StaticJsonSerializer.Instance.Serialize(writer, itemTemp);
						}
					}
					writer.Write(']');
				}
				
				obj.WritePropertyName("total");
				writer.Write(entity.Total);
				
				if (entity.NextUrl != null)
				{
					obj.WritePropertyName("nextUrl");
					writer.WriteStringValue(entity.NextUrl);
				}
				
				if (entity.ResponseMessage != null)
				{
					obj.WritePropertyName("message");
					SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, entity.ResponseMessage);
				}
				
				if (entity.Code.HasValue)
				{
					obj.WritePropertyName("code");
					writer.Write(entity.Code.Value);
				}
				
				if (entity.ErrorType != null)
				{
					obj.WritePropertyName("error_type");
					writer.WriteStringValue(entity.ErrorType);
				}
				
				if (entity.ErrorCode.HasValue)
				{
					obj.WritePropertyName("error_code");
					writer.Write(entity.ErrorCode.Value);
				}
				
				if (entity.Error != null)
				{
					obj.WritePropertyName("error");
					SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, entity.Error);
				}
				
				if (entity.Result != null)
				{
					obj.WritePropertyName("result");
					writer.WriteStringValue(entity.Result);
				}
			}
		}
    }
}
