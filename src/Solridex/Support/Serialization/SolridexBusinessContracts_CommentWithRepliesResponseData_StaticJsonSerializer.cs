using velneNex.Umbrella.Extensions;
using Umbrella.Web;
using Umbrella.Web.Serialization;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_CommentWithRepliesResponseData_StaticJsonSerializer: Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.CommentWithRepliesResponseData>
	{
		public SolridexBusinessContracts_CommentWithRepliesResponseData_StaticJsonSerializer()
			: base(false)
		{
		}

		public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.CommentWithRepliesResponseData> Instance
		{
			get
			{
				return _instance
					?? (_instance = new SolridexBusinessContracts_CommentWithRepliesResponseData_StaticJsonSerializer());
			}
		}

		protected override void ReadProperty(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadRepliesValue(entity, reader, out overChar);
					return;
				case 1:
					ReadTotalReplyCountValue(entity, reader, out overChar);
					return;
				case 2:
					ReadNextUrlValue(entity, reader, out overChar);
					return;
				case 3:
					ReadCommentIdValue(entity, reader, out overChar);
					return;
				case 4:
					ReadParentIdValue(entity, reader, out overChar);
					return;
				case 5:
					ReadBodyValue(entity, reader, out overChar);
					return;
				case 6:
					ReadUserValue(entity, reader, out overChar);
					return;
				case 7:
					ReadCreationDateValue(entity, reader, out overChar);
					return;
				case 8:
					ReadParagraphIdValue(entity, reader, out overChar);
					return;
				case 9:
					ReadLegacyParagraphIdValue(entity, reader, out overChar);
					return;
				case 10:
					ReadHighlightedTextValue(entity, reader, out overChar);
					return;
				case 11:
					ReadStartPositionValue(entity, reader, out overChar);
					return;
				case 12:
					ReadEndPositionValue(entity, reader, out overChar);
					return;
				case 13:
					ReadIsOffensiveValue(entity, reader, out overChar);
					return;
				case 14:
					ReadPartIdValue(entity, reader, out overChar);
					return;
				case 15:
					ReadNumRepliesValue(entity, reader, out overChar);
					return;
				case 16:
					ReadIsReplyValue(entity, reader, out overChar);
					return;
				case 17:
					ReadAuthorValue(entity, reader, out overChar);
					return;
				case 18:
					ReadDeeplinkValue(entity, reader, out overChar);
					return;
				case 19:
					ReadResponseMessageValue(entity, reader, out overChar);
					return;
				case 20:
					ReadCodeValue(entity, reader, out overChar);
					return;
				case 21:
					ReadErrorTypeValue(entity, reader, out overChar);
					return;
				case 22:
					ReadErrorCodeValue(entity, reader, out overChar);
					return;
				case 23:
					ReadErrorValue(entity, reader, out overChar);
					return;
				case 24:
					ReadResultValue(entity, reader, out overChar);
					return;
				default:
					reader.SkipItem(out overChar);
					return;
			}
		}

		private void ReadRepliesValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			var type = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);

			if (type == Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)
			{
				var list = new System.Collections.Generic.List<Solridex.Business.Contracts.CommentData>();
				Solridex.Business.Contracts.CommentData item = null;
				item = SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
				list.Add(item);
				entity.Replies = list.ToArray();
			}
			else if (type == Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)
			{
				// this is a list of items
				var list = new System.Collections.Generic.List<Solridex.Business.Contracts.CommentData>();
				Solridex.Business.Contracts.CommentData item = null;
				
				while (reader.MoveToNextCollectionItem(ref overChar))
				{
					item = SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
					list.Add(item);
				}
				entity.Replies = list.ToArray();
			}
		}
		private void ReadTotalReplyCountValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.TotalReplyCount = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadNextUrlValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.NextUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadCommentIdValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.CommentId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadParentIdValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ParentId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadBodyValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Body = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadUserValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.User = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadCreationDateValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			var json = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);

			if (!string.IsNullOrWhiteSpace(json))
			{
				entity.CreationDate = System.DateTimeOffset.Parse(json, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None);
			}
		}
		private void ReadParagraphIdValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ParagraphId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadLegacyParagraphIdValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.LegacyParagraphId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadHighlightedTextValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.HighlightedText = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadStartPositionValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.StartPosition = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadEndPositionValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.EndPosition = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadIsOffensiveValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.IsOffensive = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadPartIdValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.PartId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadNumRepliesValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.NumReplies = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadIsReplyValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.IsReply = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadAuthorValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Author = SolridexBusinessContracts_AuthorData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadDeeplinkValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Deeplink = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadResponseMessageValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadCodeValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadErrorTypeValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadErrorCodeValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadErrorValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadResultValue(Solridex.Business.Contracts.CommentWithRepliesResponseData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.CommentWithRepliesResponseData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var obj = writer.OpenObject())
			{
				var replies = entity.Replies;

				if (replies != null)
				{
					obj.WritePropertyName("replies");
					writer.Write('[');
					var isFirst = true;
					
					foreach (var listItem in replies)
					{
						if (!isFirst)
						{
							writer.Write(',');
						}
						isFirst = false;
						if (listItem == null)
						{
							writer.WriteNullValue();
						}
						else
						{
							SolridexBusinessContracts_CommentData_StaticJsonSerializer.Instance.Serialize(writer, listItem);
						}
					}
					writer.Write(']');
				}
				var totalReplyCount = entity.TotalReplyCount;

				if (totalReplyCount.HasValue)
				{
					obj.WritePropertyName("total");
					writer.Write(totalReplyCount.Value);
				}
				var nextUrl = entity.NextUrl;

				if (nextUrl != null)
				{
					obj.WritePropertyName("nextUrl");
					writer.WriteStringValue(nextUrl);
				}
				var commentId = entity.CommentId;

				if (commentId != null)
				{
					obj.WritePropertyName("id");
					writer.WriteStringValue(commentId);
				}
				var parentId = entity.ParentId;

				if (parentId != null)
				{
					obj.WritePropertyName("parentId");
					writer.WriteStringValue(parentId);
				}
				var body = entity.Body;

				if (body != null)
				{
					obj.WritePropertyName("body");
					writer.WriteStringValue(body);
				}
				var user = entity.User;

				if (user != null)
				{
					obj.WritePropertyName("user");
					SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, user);
				}
				var creationDate = entity.CreationDate;

				if (creationDate.HasValue)
				{
					var creationDateValue = creationDate.Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
					if (creationDateValue != null)
					{
						obj.WritePropertyName("createDate");
						writer.WriteStringValue(creationDateValue);
					}
				}
				var paragraphId = entity.ParagraphId;

				if (paragraphId != null)
				{
					obj.WritePropertyName("paragraphId");
					writer.WriteStringValue(paragraphId);
				}
				var legacyParagraphId = entity.LegacyParagraphId;

				if (legacyParagraphId != null)
				{
					obj.WritePropertyName("paragraph_id");
					writer.WriteStringValue(legacyParagraphId);
				}
				var highlightedText = entity.HighlightedText;

				if (highlightedText != null)
				{
					obj.WritePropertyName("highlighted_text");
					writer.WriteStringValue(highlightedText);
				}
				var startPosition = entity.StartPosition;

				obj.WritePropertyName("startPosition");
				writer.Write(startPosition);
				var endPosition = entity.EndPosition;

				obj.WritePropertyName("endPosition");
				writer.Write(endPosition);
				var isOffensive = entity.IsOffensive;

				obj.WritePropertyName("isOffensive");
				writer.Write(isOffensive);
				var partId = entity.PartId;

				if (partId != null)
				{
					obj.WritePropertyName("partId");
					writer.WriteStringValue(partId);
				}
				var numReplies = entity.NumReplies;

				obj.WritePropertyName("numReplies");
				writer.Write(numReplies);
				var isReply = entity.IsReply;

				obj.WritePropertyName("isReply");
				writer.Write(isReply);
				var author = entity.Author;

				if (author != null)
				{
					obj.WritePropertyName("author");
					SolridexBusinessContracts_AuthorData_StaticJsonSerializer.Instance.Serialize(writer, author);
				}
				var deeplink = entity.Deeplink;

				if (deeplink != null)
				{
					obj.WritePropertyName("deeplink");
					writer.WriteStringValue(deeplink);
				}
				var responseMessage = entity.ResponseMessage;

				if (responseMessage != null)
				{
					obj.WritePropertyName("message");
					SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessage);
				}
				var code = entity.Code;

				if (code.HasValue)
				{
					obj.WritePropertyName("code");
					writer.Write(code.Value);
				}
				var errorType = entity.ErrorType;

				if (errorType != null)
				{
					obj.WritePropertyName("error_type");
					writer.WriteStringValue(errorType);
				}
				var errorCode = entity.ErrorCode;

				if (errorCode.HasValue)
				{
					obj.WritePropertyName("error_code");
					writer.Write(errorCode.Value);
				}
				var error = entity.Error;

				if (error != null)
				{
					obj.WritePropertyName("error");
					SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, error);
				}
				var result = entity.Result;

				if (result != null)
				{
					obj.WritePropertyName("result");
					writer.WriteStringValue(result);
				}
			}
		}
		

		private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.CommentWithRepliesResponseData> _instance = null;
		
		private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(25, System.StringComparer.OrdinalIgnoreCase)
		{
			{ "REPLIES", 0 },
			{ "TOTAL", 1 },
			{ "NEXTURL", 2 },
			{ "ID", 3 },
			{ "PARENTID", 4 },
			{ "BODY", 5 },
			{ "USER", 6 },
			{ "CREATEDATE", 7 },
			{ "PARAGRAPHID", 8 },
			{ "PARAGRAPH_ID", 9 },
			{ "HIGHLIGHTED_TEXT", 10 },
			{ "STARTPOSITION", 11 },
			{ "ENDPOSITION", 12 },
			{ "ISOFFENSIVE", 13 },
			{ "PARTID", 14 },
			{ "NUMREPLIES", 15 },
			{ "ISREPLY", 16 },
			{ "AUTHOR", 17 },
			{ "DEEPLINK", 18 },
			{ "MESSAGE", 19 },
			{ "CODE", 20 },
			{ "ERROR_TYPE", 21 },
			{ "ERROR_CODE", 22 },
			{ "ERROR", 23 },
			{ "RESULT", 24 }
		};
	}
}
