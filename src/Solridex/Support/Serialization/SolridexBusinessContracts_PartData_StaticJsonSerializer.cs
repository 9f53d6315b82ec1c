using velneNex.Umbrella.Extensions;
using System;
using System.Collections.Generic;
using System.Globalization;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
    /// <summary>
    /// Static JSON serializer for the SolridexBusinessContracts_PartData object
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
    public sealed class SolridexBusinessContracts_PartData_StaticJsonSerializer : StaticJsonSerializerBase<PartData>
	{
        /// <summary>
        /// Map of property names and their locations in the deserialization switch statement.
        /// </summary>
        readonly static Dictionary<string, int> _propertyMap = new Dictionary<string, int>(22, StringComparer.OrdinalIgnoreCase)
		{
			{ "ID", 0 }
			,{ "TITLE", 1 }
			,{ "INDEX", 2 }
			,{ "URL", 3 }
			,{ "RATING", 4 }
			,{ "DRAFT", 5 }
			,{ "MODIFYDATE", 6 }
			,{ "LENGTH", 7 }
			,{ "VIDEOID", 8 }
			,{ "PHOTOURL", 9 }
			,{ "COMMENTCOUNT", 10 }
			,{ "VOTECOUNT", 11 }
			,{ "READCOUNT", 12 }
			,{ "VOTED", 13 }
			,{ "DELETED", 14 }
			,{ "TEXT_URL", 15 }
			,{ "MESSAGE", 16 }
			,{ "CODE", 17 }
			,{ "ERROR_TYPE", 18 }
			,{ "ERROR_CODE", 19 }
			,{ "ERROR", 20 }
			,{ "RESULT", 21 }
		};

		/// <summary>
		/// Get the singleton instance of SolridexBusinessContracts_PartData_StaticJsonSerializer
		/// </summary>
		public static IStaticSerializer<global::Solridex.Business.Contracts.PartData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_PartData_StaticJsonSerializer()); }
		}
		static IStaticSerializer<global::Solridex.Business.Contracts.PartData> _instance = null;

        /// <summary>
        /// Constructor
        /// </summary>
		public SolridexBusinessContracts_PartData_StaticJsonSerializer()
			: base(false)
		{
		}

        /// <summary>
        /// Deserialize a property value.
        /// </summary>
        /// <param name="entity"></param>
        /// <param name="propertyName">JSON property name. Case will always match case value of the serialized data.</param>
        /// <param name="reader"></param>
        /// <param name="overChar"></param>
		protected override void ReadProperty(PartData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0: ReadIdValue(entity, reader, out overChar); return;
				case 1: ReadTitleValue(entity, reader, out overChar); return;
				case 2: ReadIndexValue(entity, reader, out overChar); return;
				case 3: ReadUrlValue(entity, reader, out overChar); return;
				case 4: ReadRatingValue(entity, reader, out overChar); return;
				case 5: ReadIsDraftValue(entity, reader, out overChar); return;
				case 6: ReadModifyDateValue(entity, reader, out overChar); return;
				case 7: ReadLengthValue(entity, reader, out overChar); return;
				case 8: ReadVideoIdValue(entity, reader, out overChar); return;
				case 9: ReadPhotoUrlValue(entity, reader, out overChar); return;
				case 10: ReadCommentCountValue(entity, reader, out overChar); return;
				case 11: ReadVoteCountValue(entity, reader, out overChar); return;
				case 12: ReadReadCountValue(entity, reader, out overChar); return;
				case 13: ReadIsVotedValue(entity, reader, out overChar); return;
				case 14: ReadIsDeletedValue(entity, reader, out overChar); return;
				case 15: ReadPartTextUrlValue(entity, reader, out overChar); return;
				case 16: ReadResponseMessageValue(entity, reader, out overChar); return;
				case 17: ReadCodeValue(entity, reader, out overChar); return;
				case 18: ReadErrorTypeValue(entity, reader, out overChar); return;
				case 19: ReadErrorCodeValue(entity, reader, out overChar); return;
				case 20: ReadErrorValue(entity, reader, out overChar); return;
				case 21: ReadResultValue(entity, reader, out overChar); return;
				default: reader.SkipItem(out overChar); break;
			}
		}

		private void ReadIdValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.Id = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadTitleValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.Title = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIndexValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.Index = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadUrlValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.Url = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadRatingValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.Rating = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIsDraftValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.IsDraft = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadModifyDateValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
			var modifyDateString = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (!string.IsNullOrWhiteSpace(modifyDateString))
			{
				entity.ModifyDate = DateTimeOffset.Parse(modifyDateString, CultureInfo.InvariantCulture);
			}
		}

		private void ReadLengthValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.Length = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadVideoIdValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.VideoId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadPhotoUrlValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.PhotoUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCommentCountValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.CommentCount = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadVoteCountValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.VoteCount = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadReadCountValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.ReadCount = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIsVotedValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.IsVoted = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIsDeletedValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.IsDeleted = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadPartTextUrlValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.PartTextUrl = SolridexBusinessContracts_StoryTextUrlData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResponseMessageValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCodeValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorTypeValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorCodeValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResultValue(global::Solridex.Business.Contracts.PartData entity, JsonReader reader, out char? overChar)
		{
            entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}


        /// <summary>
        /// Serializes an instance of SolridexBusinessContracts_PartData.
        /// </summary>
        /// <param name="writer">Writer to serialize to.</param>
        /// <param name="entity">Instance to serialize.</param>
		protected override void SerializeCore(JsonWriter writer, PartData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var obj = writer.OpenObject())
			{
				obj.WritePropertyName("id");
				writer.Write(entity.Id);
				
				var idValueText = entity.Title;
				if (idValueText != null)
				{
					obj.WritePropertyName("title");
					writer.WriteStringValue(idValueText);
				}
				
				obj.WritePropertyName("index");
				writer.Write(entity.Index);
				
				var urlValueText = entity.Url;
				if (urlValueText != null)
				{
					obj.WritePropertyName("url");
					writer.WriteStringValue(urlValueText);
				}
				
				obj.WritePropertyName("rating");
				writer.Write(entity.Rating);
				
				obj.WritePropertyName("draft");
				writer.Write(entity.IsDraft);
				
				var modifyDateValueNullable = entity.ModifyDate;
				if (modifyDateValueNullable != null)
				{
					var modifyDateValueText = modifyDateValueNullable.Value.ToString(CultureInfo.InvariantCulture);
					if (modifyDateValueText != null)
					{
						obj.WritePropertyName("modifyDate");
						writer.WriteStringValue(modifyDateValueText);
					}
				}
				
				obj.WritePropertyName("length");
				writer.Write(entity.Length);
				
				var videoIdValueText = entity.VideoId;
				if (videoIdValueText != null)
				{
					obj.WritePropertyName("videoId");
					writer.WriteStringValue(videoIdValueText);
				}
				
				var photoUrlValueText = entity.PhotoUrl;
				if (photoUrlValueText != null)
				{
					obj.WritePropertyName("photoUrl");
					writer.WriteStringValue(photoUrlValueText);
				}
				
				obj.WritePropertyName("commentCount");
				writer.Write(entity.CommentCount);
				
				obj.WritePropertyName("voteCount");
				writer.Write(entity.VoteCount);
				
				obj.WritePropertyName("readCount");
				writer.Write(entity.ReadCount);
				
				obj.WritePropertyName("voted");
				writer.Write(entity.IsVoted);
				
				obj.WritePropertyName("deleted");
				writer.Write(entity.IsDeleted);
				
				var partTextUrlValue = entity.PartTextUrl;
				if (partTextUrlValue != null)
				{
					obj.WritePropertyName("text_url");
					SolridexBusinessContracts_StoryTextUrlData_StaticJsonSerializer.Instance.Serialize(writer, partTextUrlValue);
				}
				
				var responseMessageValue = entity.ResponseMessage;
				if (responseMessageValue != null)
				{
					obj.WritePropertyName("message");
					SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, responseMessageValue);
				}
				
				var codeValueNullable = entity.Code;
				if (codeValueNullable != null)
				{
					obj.WritePropertyName("code");
					writer.Write(codeValueNullable.Value);
				}
				
				var errorTypeValueText = entity.ErrorType;
				if (errorTypeValueText != null)
				{
					obj.WritePropertyName("error_type");
					writer.WriteStringValue(errorTypeValueText);
				}
				
				var errorCodeValueNullable = entity.ErrorCode;
				if (errorCodeValueNullable != null)
				{
					obj.WritePropertyName("error_code");
					writer.Write(errorCodeValueNullable.Value);
				}
				
				var errorValue = entity.Error;
				if (errorValue != null)
				{
					obj.WritePropertyName("error");
					SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, errorValue);
				}
				
				var resultValueText = entity.Result;
				if (resultValueText != null)
				{
					obj.WritePropertyName("result");
					writer.WriteStringValue(resultValueText);
				}
			}
		}
	}
}
