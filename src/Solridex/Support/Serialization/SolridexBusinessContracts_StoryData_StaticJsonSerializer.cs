using System;
using System.Collections.Generic;
using System.Globalization;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_StoryData_StaticJsonSerializer : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.StoryData>
	{
		private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.StoryData> _instance = null;

		public SolridexBusinessContracts_StoryData_StaticJsonSerializer()
		    : base(false)
		{
		}

		public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.StoryData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_StoryData_StaticJsonSerializer()); }
		}

		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(40, StringComparer.OrdinalIgnoreCase) { { "ID", 0 }, { "TITLE", 1 }, { "PROMOTED", 2 }, { "CAPTION", 3 }, { "LENGTH", 4 }, { "CREATEDATE", 5 }, { "MODIFYDATE", 6 }, { "VOTECOUNT", 7 }, { "READCOUNT", 8 }, { "COMMENTCOUNT", 9 }, { "LANGUAGE", 10 }, { "USER", 11 }, { "DESCRIPTION", 12 }, { "COVER", 13 }, { "COVERURL", 14 }, { "COVER_TIMESTAMP", 15 }, { "COMPLETED", 16 }, { "CATEGORY", 17 }, { "CATEGORIES", 18 }, { "TAGS", 19 }, { "RATING", 20 }, { "MATURE", 21 }, { "COPYRIGHT", 22 }, { "URL", 23 }, { "FIRSTPARTID", 24 }, { "NUMPARTS", 25 }, { "FIRSTPUBLISHEDPART", 26 }, { "LASTPUBLISHEDPART", 27 }, { "PARTS", 28 }, { "PART", 29 }, { "DELETED", 30 }, { "READINGPOSITION", 31 }, { "DATEADDED", 32 }, { "STORY_TEXT_URL", 33 }, { "MESSAGE", 34 }, { "CODE", 35 }, { "ERROR_TYPE", 36 }, { "ERROR_CODE", 37 }, { "ERROR", 38 }, { "RESULT", 39 } };

		protected override void ReadProperty(Solridex.Business.Contracts.StoryData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadIdValue(entity, reader, out overChar);
					break;
				case 1:
					ReadTitleValue(entity, reader, out overChar);
					break;
				case 2:
					ReadIsPromotedValue(entity, reader, out overChar);
					break;
				case 3:
					ReadCaptionValue(entity, reader, out overChar);
					break;
				case 4:
					ReadLengthValue(entity, reader, out overChar);
					break;
				case 5:
					ReadCreateDateValue(entity, reader, out overChar);
					break;
				case 6:
					ReadModifyDateValue(entity, reader, out overChar);
					break;
				case 7:
					ReadVoteCountValue(entity, reader, out overChar);
					break;
				case 8:
					ReadReadCountValue(entity, reader, out overChar);
					break;
				case 9:
					ReadCommentCountValue(entity, reader, out overChar);
					break;
				case 10:
					ReadLanguageValue(entity, reader, out overChar);
					break;
				case 11:
					ReadUserValue(entity, reader, out overChar);
					break;
				case 12:
					ReadDescriptionValue(entity, reader, out overChar);
					break;
				case 13:
					ReadCoverValue(entity, reader, out overChar);
					break;
				case 14:
					ReadCoverUrlValue(entity, reader, out overChar);
					break;
				case 15:
					ReadCoverTimestampValue(entity, reader, out overChar);
					break;
				case 16:
					ReadIsCompletedValue(entity, reader, out overChar);
					break;
				case 17:
					ReadCategoryValue(entity, reader, out overChar);
					break;
				case 18:
					ReadCategoriesValue(entity, reader, out overChar);
					break;
				case 19:
					ReadTagsValue(entity, reader, out overChar);
					break;
				case 20:
					ReadRatingValue(entity, reader, out overChar);
					break;
				case 21:
					ReadIsMatureValue(entity, reader, out overChar);
					break;
				case 22:
					ReadCopyrightValue(entity, reader, out overChar);
					break;
				case 23:
					ReadUrlValue(entity, reader, out overChar);
					break;
				case 24:
					ReadFirstPartIdValue(entity, reader, out overChar);
					break;
				case 25:
					ReadNumPartsValue(entity, reader, out overChar);
					break;
				case 26:
					ReadFirstPublishedPartValue(entity, reader, out overChar);
					break;
				case 27:
					ReadLastPublishedPartValue(entity, reader, out overChar);
					break;
				case 28:
					ReadPartsValue(entity, reader, out overChar);
					break;
				case 29:
					ReadPartValue(entity, reader, out overChar);
					break;
				case 30:
					ReadIsDeletedValue(entity, reader, out overChar);
					break;
				case 31:
					ReadReadingPositionValue(entity, reader, out overChar);
					break;
				case 32:
					ReadDateAddedValue(entity, reader, out overChar);
					break;
				case 33:
					ReadStoryTextUrlValue(entity, reader, out overChar);
					break;
				case 34:
					ReadResponseMessageValue(entity, reader, out overChar);
					break;
				case 35:
					ReadCodeValue(entity, reader, out overChar);
					break;
				case 36:
					ReadErrorTypeValue(entity, reader, out overChar);
					break;
				case 37:
					ReadErrorCodeValue(entity, reader, out overChar);
					break;
				case 38:
					ReadErrorValue(entity, reader, out overChar);
					break;
				case 39:
					ReadResultValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}

		private void ReadIdValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadTitleValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Title = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIsPromotedValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.IsPromoted = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCaptionValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Caption = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadLengthValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Length = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCreateDateValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			string value = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (!string.IsNullOrWhiteSpace(value)) { entity.CreateDate = DateTimeOffset.Parse(value, CultureInfo.InvariantCulture); }
		}

		private void ReadModifyDateValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			string value = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (!string.IsNullOrWhiteSpace(value)) { entity.ModifyDate = DateTimeOffset.Parse(value, CultureInfo.InvariantCulture); }
		}

		private void ReadVoteCountValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.VoteCount = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadReadCountValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ReadCount = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCommentCountValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.CommentCount = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadLanguageValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Language = SolridexBusinessContracts_LanguageData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadUserValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.User = SolridexBusinessContracts_UserDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadDescriptionValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Description = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCoverValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Cover = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCoverUrlValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.CoverUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCoverTimestampValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.CoverTimestamp = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIsCompletedValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.IsCompleted = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCategoryValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Category = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCategoriesValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (collectionType == Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)
			{
				var collection = new List<int>();
				int item = default(int);
				item = reader.ReadInteger(overChar.Value, out overChar);
				collection.Add(item);
				entity.Categories = collection.ToArray();
				return;
			}

			if (collectionType == Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)
			{
				var collection = new List<int>();
				int item = default(int);
				while (reader.MoveToNextCollectionItem(ref overChar))
				{
					item = reader.ReadInteger(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
					collection.Add(item);
				}
				entity.Categories = collection.ToArray();
			}
		}

		private void ReadTagsValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Tags = SolridexBusinessContracts_TagsSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadRatingValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Rating = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIsMatureValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.IsMature = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCopyrightValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Copyright = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadUrlValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Url = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadFirstPartIdValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.FirstPartId = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadNumPartsValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.NumParts = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadFirstPublishedPartValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.FirstPublishedPart = SolridexBusinessContracts_FirstPublishedPartData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadLastPublishedPartValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.LastPublishedPart = SolridexBusinessContracts_LastPublishedPartData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadPartsValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			var collectionType = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (collectionType == Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem)
			{
				var collection = new List<Solridex.Business.Contracts.PartData>();
				Solridex.Business.Contracts.PartData item = null;
				item = SolridexBusinessContracts_PartData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
				collection.Add(item);
				entity.Parts = collection.ToArray();
				return;
			}

			if (collectionType == Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection)
			{
				var collection = new List<Solridex.Business.Contracts.PartData>();
				Solridex.Business.Contracts.PartData item = null;
				while (reader.MoveToNextCollectionItem(ref overChar))
				{
					item = SolridexBusinessContracts_PartData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
					collection.Add(item);
				}
				entity.Parts = collection.ToArray();
			}
		}

		private void ReadPartValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Part = SolridexBusinessContracts_PartData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIsDeletedValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.IsDeleted = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadReadingPositionValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ReadingPosition = SolridexBusinessContracts_ReadingPositionData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadDateAddedValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			string value = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (!string.IsNullOrWhiteSpace(value)) { entity.DateAdded = DateTimeOffset.Parse(value, CultureInfo.InvariantCulture); }
		}

		private void ReadStoryTextUrlValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.StoryTextUrl = SolridexBusinessContracts_StoryTextUrlData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResponseMessageValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ResponseMessage = SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCodeValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorTypeValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ErrorType = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorCodeValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.ErrorCode = reader.ReadNullableInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadErrorValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Error = SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadResultValue(Solridex.Business.Contracts.StoryData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Result = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.StoryData entity)
		{
			if (entity == null) { writer.WriteNullValue(); return; }
			using (var __jsonWriter = writer.OpenObject())
			{
				if (entity.Id != null) { __jsonWriter.WritePropertyName("id"); writer.WriteStringValue(entity.Id); }
				if (entity.Title != null) { __jsonWriter.WritePropertyName("title"); writer.WriteStringValue(entity.Title); }
				__jsonWriter.WritePropertyName("promoted");
				writer.Write(entity.IsPromoted);
				if (entity.Caption != null) { __jsonWriter.WritePropertyName("caption"); writer.WriteStringValue(entity.Caption); }
				__jsonWriter.WritePropertyName("length");
				writer.Write(entity.Length);
				if (entity.CreateDate != null) { string __temp_date = entity.CreateDate.Value.ToString(CultureInfo.InvariantCulture); if (__temp_date != null) { __jsonWriter.WritePropertyName("createDate"); writer.WriteStringValue(__temp_date); } }
				if (entity.ModifyDate != null) { string __temp_date = entity.ModifyDate.Value.ToString(CultureInfo.InvariantCulture); if (__temp_date != null) { __jsonWriter.WritePropertyName("modifyDate"); writer.WriteStringValue(__temp_date); } }
				__jsonWriter.WritePropertyName("voteCount");
				writer.Write(entity.VoteCount);
				__jsonWriter.WritePropertyName("readCount");
				writer.Write(entity.ReadCount);
				__jsonWriter.WritePropertyName("commentCount");
				writer.Write(entity.CommentCount);
				if (entity.Language != null) { __jsonWriter.WritePropertyName("language"); SolridexBusinessContracts_LanguageData_StaticJsonSerializer.Instance.Serialize(writer, entity.Language); }
				if (entity.User != null) { __jsonWriter.WritePropertyName("user"); SolridexBusinessContracts_UserDataSerializer_CustomSerializer.Instance.Serialize(writer, entity.User); }
				if (entity.Description != null) { __jsonWriter.WritePropertyName("description"); writer.WriteStringValue(entity.Description); }
				if (entity.Cover != null) { __jsonWriter.WritePropertyName("cover"); writer.WriteStringValue(entity.Cover); }
				if (entity.CoverUrl != null) { __jsonWriter.WritePropertyName("coverUrl"); writer.WriteStringValue(entity.CoverUrl); }
				if (entity.CoverTimestamp != null) { __jsonWriter.WritePropertyName("cover_timestamp"); writer.WriteStringValue(entity.CoverTimestamp); }
				__jsonWriter.WritePropertyName("completed");
				writer.Write(entity.IsCompleted);
				__jsonWriter.WritePropertyName("category");
				writer.Write(entity.Category);
				if (entity.Categories != null) { __jsonWriter.WritePropertyName("categories"); writer.Write('['); var __enumerator = entity.Categories.GetEnumerator(); if (__enumerator.MoveNext()) { writer.Write((int)__enumerator.Current); while (__enumerator.MoveNext()) { writer.Write(','); writer.Write((int)__enumerator.Current); } } writer.Write(']'); }
				if (entity.Tags != null) { __jsonWriter.WritePropertyName("tags"); SolridexBusinessContracts_TagsSerializer_CustomSerializer.Instance.Serialize(writer, entity.Tags); }
				__jsonWriter.WritePropertyName("rating");
				writer.Write(entity.Rating);
				__jsonWriter.WritePropertyName("mature");
				writer.Write(entity.IsMature);
				__jsonWriter.WritePropertyName("copyright");
				writer.Write(entity.Copyright);
				if (entity.Url != null) { __jsonWriter.WritePropertyName("url"); writer.WriteStringValue(entity.Url); }
				if (entity.FirstPartId != null) { __jsonWriter.WritePropertyName("firstPartId"); writer.Write(entity.FirstPartId.Value); }
				__jsonWriter.WritePropertyName("numParts");
				writer.Write(entity.NumParts);
				if (entity.FirstPublishedPart != null) { __jsonWriter.WritePropertyName("firstPublishedPart"); SolridexBusinessContracts_FirstPublishedPartData_StaticJsonSerializer.Instance.Serialize(writer, entity.FirstPublishedPart); }
				if (entity.LastPublishedPart != null) { __jsonWriter.WritePropertyName("lastPublishedPart"); SolridexBusinessContracts_LastPublishedPartData_StaticJsonSerializer.Instance.Serialize(writer, entity.LastPublishedPart); }
				if (entity.Parts != null) { __jsonWriter.WritePropertyName("parts"); writer.Write('['); var __enumerator = ((IEnumerable<Solridex.Business.Contracts.PartData>)entity.Parts).GetEnumerator(); if (__enumerator.MoveNext()) { if (__enumerator.Current == null) { writer.WriteNullValue(); } else { SolridexBusinessContracts_PartData_StaticJsonSerializer.Instance.Serialize(writer, __enumerator.Current); } while (__enumerator.MoveNext()) { writer.Write(','); if (__enumerator.Current == null) { writer.WriteNullValue(); } else { SolridexBusinessContracts_PartData_StaticJsonSerializer.Instance.Serialize(writer, __enumerator.Current); } } } writer.Write(']'); }
				if (entity.Part != null) { __jsonWriter.WritePropertyName("part"); SolridexBusinessContracts_PartData_StaticJsonSerializer.Instance.Serialize(writer, entity.Part); }
				__jsonWriter.WritePropertyName("deleted");
				writer.Write(entity.IsDeleted);
				if (entity.ReadingPosition != null) { __jsonWriter.WritePropertyName("readingPosition"); SolridexBusinessContracts_ReadingPositionData_StaticJsonSerializer.Instance.Serialize(writer, entity.ReadingPosition); }
				if (entity.DateAdded != null) { string __temp_date = entity.DateAdded.Value.ToString(CultureInfo.InvariantCulture); if (__temp_date != null) { __jsonWriter.WritePropertyName("dateAdded"); writer.WriteStringValue(__temp_date); } }
				if (entity.StoryTextUrl != null) { __jsonWriter.WritePropertyName("story_text_url"); SolridexBusinessContracts_StoryTextUrlData_StaticJsonSerializer.Instance.Serialize(writer, entity.StoryTextUrl); }
				if (entity.ResponseMessage != null) { __jsonWriter.WritePropertyName("message"); SolridexBusinessContracts_ResponseMessageBaseSerializer_CustomSerializer.Instance.Serialize(writer, entity.ResponseMessage); }
				if (entity.Code != null) { __jsonWriter.WritePropertyName("code"); writer.Write(entity.Code.Value); }
				if (entity.ErrorType != null) { __jsonWriter.WritePropertyName("error_type"); writer.WriteStringValue(entity.ErrorType); }
				if (entity.ErrorCode != null) { __jsonWriter.WritePropertyName("error_code"); writer.Write(entity.ErrorCode.Value); }
				if (entity.Error != null) { __jsonWriter.WritePropertyName("error"); SolridexBusinessContracts_ResponseErrorDataSerializer_CustomSerializer.Instance.Serialize(writer, entity.Error); }
				if (entity.Result != null) { __jsonWriter.WritePropertyName("result"); writer.WriteStringValue(entity.Result); }
			}
		}
	}
}
