namespace Solridex.Support.Serialization
{
	using System;
	using System.Collections.Generic;
	using global::System.CodeDom.Compiler;
	using velneNex.Umbrella.Extensions;
	using Umbrella.Web.Serialization.Json;
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_YoutubeSnippetData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.YoutubeSnippetData>
	{
		private static IStaticSerializer<global::Solridex.Business.Contracts.YoutubeSnippetData> _instance = null;
	
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(7, StringComparer.OrdinalIgnoreCase)
		{
			{ "PUBLISHEDAT", 0 },
			{ "CHANNELID", 1 },
			{ "TITLE", 2 },
			{ "DESCRIPTION", 3 },
			{ "THUMBNAILS", 4 },
			{ "CHANNELTITLE", 5 },
			{ "LIVEBROADCASTCONTENT", 6 }
		};
	
		public SolridexBusinessContracts_YoutubeSnippetData_StaticJsonSerializer() : base(false)
		{
		}
	
		public static IStaticSerializer<global::Solridex.Business.Contracts.YoutubeSnippetData> Instance
		{
			get { return _instance ?? (_instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeSnippetData_StaticJsonSerializer()); }
		}
	
		protected override void ReadProperty(global::Solridex.Business.Contracts.YoutubeSnippetData entity, string propertyName, JsonReader reader, out System.Nullable<char> overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					this.ReadPublishedAtValue(entity, reader, out overChar);
					break;
				case 1:
					this.ReadChannelIdValue(entity, reader, out overChar);
					break;
				case 2:
					this.ReadTitleValue(entity, reader, out overChar);
					break;
				case 3:
					this.ReadDescriptionValue(entity, reader, out overChar);
					break;
				case 4:
					this.ReadThumbnailsValue(entity, reader, out overChar);
					break;
				case 5:
					this.ReadChannelTitleValue(entity, reader, out overChar);
					break;
				case 6:
					this.ReadLiveBroadcastContentValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
	
		
		private void ReadPublishedAtValue(global::Solridex.Business.Contracts.YoutubeSnippetData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.PublishedAt = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadChannelIdValue(global::Solridex.Business.Contracts.YoutubeSnippetData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.ChannelId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadTitleValue(global::Solridex.Business.Contracts.YoutubeSnippetData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Title = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadDescriptionValue(global::Solridex.Business.Contracts.YoutubeSnippetData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Description = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadThumbnailsValue(global::Solridex.Business.Contracts.YoutubeSnippetData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Thumbnails = global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeThumbnailsData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadChannelTitleValue(global::Solridex.Business.Contracts.YoutubeSnippetData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.ChannelTitle = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadLiveBroadcastContentValue(global::Solridex.Business.Contracts.YoutubeSnippetData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.LiveBroadcastContent = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
	
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.YoutubeSnippetData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
			}
			else
			{
				using (JsonWriterExtensions.JsonObjectWriter jsonObjectWriter = writer.OpenObject())
				{
					string entityPublishedAt = entity.PublishedAt;
					if (entityPublishedAt != null)
					{
						jsonObjectWriter.WritePropertyName("publishedAt");
						writer.WriteStringValue(entityPublishedAt);
					}
					string entityChannelId = entity.ChannelId;
					if (entityChannelId != null)
					{
						jsonObjectWriter.WritePropertyName("channelId");
						writer.WriteStringValue(entityChannelId);
					}
					string entityTitle = entity.Title;
					if (entityTitle != null)
					{
						jsonObjectWriter.WritePropertyName("title");
						writer.WriteStringValue(entityTitle);
					}
					string entityDescription = entity.Description;
					if (entityDescription != null)
					{
						jsonObjectWriter.WritePropertyName("description");
						writer.WriteStringValue(entityDescription);
					}
					global::Solridex.Business.Contracts.YoutubeThumbnailsData entityThumbnails = entity.Thumbnails;
					if (entityThumbnails != null)
					{
						jsonObjectWriter.WritePropertyName("thumbnails");
						global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeThumbnailsData_StaticJsonSerializer.Instance.Serialize(writer, entityThumbnails);
					}
					string entityChannelTitle = entity.ChannelTitle;
					if (entityChannelTitle != null)
					{
						jsonObjectWriter.WritePropertyName("channelTitle");
						writer.WriteStringValue(entityChannelTitle);
					}
					string entityLiveBroadcastContent = entity.LiveBroadcastContent;
					if (entityLiveBroadcastContent != null)
					{
						jsonObjectWriter.WritePropertyName("liveBroadcastContent");
						writer.WriteStringValue(entityLiveBroadcastContent);
					}
				}
			}
		}
	}
}
