namespace Solridex.Support.Serialization
{
	using Solridex.Business.Contracts;
    using Umbrella.Web.Serialization.Json;
	using velneNex.Umbrella.Extensions;
	using System;
	using System.Collections.Generic;
	using System.CodeDom.Compiler;
	using System.Globalization;
	
	/// <summary>
	/// Provides a method of static serialization for the <see cref="CommentData" /> component.
	/// </summary>
	[GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_CommentData_StaticJsonSerializer
		: StaticJsonSerializerBase<CommentData>
    {
		static IStaticSerializer<CommentData> _instance = null;
		static readonly Dictionary<string, int> _propertyMap
			= new Dictionary<string, int>(22, StringComparer.OrdinalIgnoreCase)
			{
				{ "ID", 0 },
				{ "PARENTID", 1 },
				{ "BODY", 2 },
				{ "USER", 3 },
				{ "CREATEDATE", 4 },
				{ "PARAGRAPHID", 5 },
				{ "PARAGRAPH_ID", 6 },
				{ "HIGHLIGHTED_TEXT", 7 },
				{ "STARTPOSITION", 8 },
				{ "ENDPOSITION", 9 },
				{ "ISOFFENSIVE", 10 },
				{ "PARTID", 11 },
				{ "NUMREPLIES", 12 },
				{ "ISREPLY", 13 },
				{ "AUTHOR", 14 },
				{ "DEEPLINK", 15 },
				{ "MESSAGE", 16 },
				{ "CODE", 17 },
				{ "ERROR_TYPE", 18 },
				{ "ERROR_CODE", 19 },
				{ "ERROR", 20 },
				{ "RESULT", 21 }
			};
		
		/// <summary>
		/// Initializes a new instance of the static serializer for type <see cref="CommentData" />.
		/// </summary>
		public SolridexBusinessContracts_CommentData_StaticJsonSerializer()
			: base(false)
		{
		}
		
		/// <summary>
		/// Gets the singleton instance of the serializer.
		/// </summary>
		public static IStaticSerializer<CommentData> Instance
		{
			get { return (_instance ?? (_instance = new SolridexBusinessContracts_CommentData_StaticJsonSerializer())); }
		}

		/// <summary>
		/// Reads and sets a property on the <see cref="CommentData" /> entity while deserializing.
		/// </summary>
		/// <param name="entity">The entity instance on which to set the properties.</param>
		/// <param name="propertyName">The name of the property to set.</param>
		/// <param name="reader">The <see cref="JsonReader" /> from which the property values should be read.</param>
		/// <param name="overChar">The character optionally provided to the method as an optimization necessity when iterating multiple calls to the reader.</param>
		protected override void ReadProperty(CommentData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadCommentIdValue(entity, reader, out overChar);
					break;
				
				case 1:
					ReadParentIdValue(entity, reader, out overChar);
					break;
				
				case 2:
					ReadBodyValue(entity, reader, out overChar);
					break;
				
				case 3:
					ReadUserValue(entity, reader, out overChar);
					break;
				
				case 4:
					ReadCreationDateValue(entity, reader, out overChar);
					break;
				
				case 5:
					ReadParagraphIdValue(entity, reader, out overChar);
					break;
				
				case 6:
					ReadLegacyParagraphIdValue(entity, reader, out overChar);
					break;
				
				case 7:
					ReadHighlightedTextValue(entity, reader, out overChar);
					break;
				
				case 8:
					ReadStartPositionValue(entity, reader, out overChar);
					break;
				
				case 9:
					ReadEndPositionValue(entity, reader, out overChar);
					break;
				
				case 10:
					ReadIsOffensiveValue(entity, reader, out overChar);
					break;
				
				case 11:
					ReadPartIdValue(entity, reader, out overChar);
					break;
				
				case 12:
					ReadNumRepliesValue(entity, reader, out overChar);
					break;
				
				case 13:
					ReadIsReplyValue(entity, reader, out overChar);
					break;
				
				case 14:
					ReadAuthorValue(entity, reader, out overChar);
					break;
				
				case 15:
					ReadDeeplinkValue(entity, reader, out overChar);
					break;
				
				case 16:
					ReadResponseMessageValue(entity, reader, out overChar);
					break;
				
				case 17:
					ReadCodeValue(entity, reader, out overChar);
					break;
				
				case 18:
					ReadErrorTypeValue(entity, reader, out overChar);
					break;
				
				case 19:
					ReadErrorCodeValue(entity, reader, out overChar);
					break;
				
				case 20:
					ReadErrorValue(entity, reader, out overChar);
					break;
				
				case 21:
					ReadResultValue(entity, reader, out overChar);
					break;
				
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
		
		void ReadCommentIdValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.CommentId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadParentIdValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.ParentId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadBodyValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.Body = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadUserValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.User = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadCreationDateValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			var serializedValue =  reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
			
			if (!string.IsNullOrWhiteSpace(serializedValue))
				entity.CreationDate = DateTimeOffset.Parse(serializedValue, CultureInfo.InvariantCulture);
		}
		
		void ReadParagraphIdValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.ParagraphId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadLegacyParagraphIdValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.LegacyParagraphId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadHighlightedTextValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.HighlightedText = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadStartPositionValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.StartPosition = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadEndPositionValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.EndPosition = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadIsOffensiveValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.IsOffensive = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadPartIdValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.PartId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadNumRepliesValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.NumReplies = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadIsReplyValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.IsReply = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadAuthorValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.Author = SolridexBusinessContracts_AuthorData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadDeeplinkValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.Deeplink = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadResponseMessageValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadCodeValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadErrorTypeValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadErrorCodeValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadErrorValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		void ReadResultValue(CommentData entity, JsonReader reader, out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		/// <summary>
		/// Provides the core serialization method for the underlying <see cref="CommentData" /> type.
		/// </summary>
		/// <param name="writer">The <see cref="JsonWriter" /> to which the entity should be serialized.</param>
		/// <param name="entity">The entity instance to serialize.</param>
		protected override void SerializeCore(JsonWriter writer, CommentData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var obj = writer.OpenObject())
			{
				if (entity.CommentId != null)
				{
					obj.WritePropertyName("id");
					writer.WriteStringValue(entity.CommentId);
				}
				
				if (entity.ParentId != null)
				{
					obj.WritePropertyName("parentId");
					writer.WriteStringValue(entity.ParentId);
				}
				
				if (entity.Body != null)
				{
					obj.WritePropertyName("body");
					writer.WriteStringValue(entity.Body);
				}
				
				if (entity.User != null)
				{
					obj.WritePropertyName("user");
					SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, entity.User);
				}
				
				if (entity.CreationDate.HasValue)
				{
					var serializedCreationDate =  entity.CreationDate.Value.ToString(CultureInfo.InvariantCulture);
					
					if (serializedCreationDate != null)
					{
						obj.WritePropertyName("createDate");
						writer.WriteStringValue(serializedCreationDate);
					}
				}
				
				if (entity.ParagraphId != null)
				{
					obj.WritePropertyName("paragraphId");
					writer.WriteStringValue(entity.ParagraphId);
				}
				
				if (entity.LegacyParagraphId != null)
				{
					obj.WritePropertyName("paragraph_id");
					writer.WriteStringValue(entity.LegacyParagraphId);
				}
				
				if (entity.HighlightedText != null)
				{
					obj.WritePropertyName("highlighted_text");
					writer.WriteStringValue(entity.HighlightedText);
				}
				
				obj.WritePropertyName("startPosition");
				writer.Write(entity.StartPosition);
				
				obj.WritePropertyName("endPosition");
				writer.Write(entity.EndPosition);
				
				obj.WritePropertyName("isOffensive");
				writer.Write(entity.IsOffensive);
				
				if (entity.PartId != null)
				{
					obj.WritePropertyName("partId");
					writer.WriteStringValue(entity.PartId);
				}
				
				obj.WritePropertyName("numReplies");
				writer.Write(entity.NumReplies);
				
				obj.WritePropertyName("isReply");
				writer.Write(entity.IsReply);
				
				if (entity.Author != null)
				{
					obj.WritePropertyName("author");
					SolridexBusinessContracts_AuthorData_StaticJsonSerializer.Instance.Serialize(writer, entity.Author);
				}
				
				if (entity.Deeplink != null)
				{
					obj.WritePropertyName("deeplink");
					writer.WriteStringValue(entity.Deeplink);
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
