namespace Solridex.Support.Serialization
{
	using System;
	using System.Collections.Generic;
	using global::System.CodeDom.Compiler;
	using velneNex.Umbrella.Extensions;
	using Umbrella.Web.Serialization.Json;
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_YoutubeThumbnailData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.YoutubeThumbnailData>
	{
		private static IStaticSerializer<global::Solridex.Business.Contracts.YoutubeThumbnailData> _instance = null;
	
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(3, StringComparer.OrdinalIgnoreCase)
		{
			{ "URL", 0 },
			{ "WIDTH", 1 },
			{ "HEIGHT", 2 }
		};
	
		public SolridexBusinessContracts_YoutubeThumbnailData_StaticJsonSerializer() : base(false)
		{
		}
	
		public static IStaticSerializer<global::Solridex.Business.Contracts.YoutubeThumbnailData> Instance
		{
			get { return _instance ?? (_instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeThumbnailData_StaticJsonSerializer()); }
		}
	
		protected override void ReadProperty(global::Solridex.Business.Contracts.YoutubeThumbnailData entity, string propertyName, JsonReader reader, out System.Nullable<char> overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					this.ReadUrlValue(entity, reader, out overChar);
					break;
				case 1:
					this.ReadWidthValue(entity, reader, out overChar);
					break;
				case 2:
					this.ReadHeightValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
	
		
		private void ReadUrlValue(global::Solridex.Business.Contracts.YoutubeThumbnailData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Url = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadWidthValue(global::Solridex.Business.Contracts.YoutubeThumbnailData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Width = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadHeightValue(global::Solridex.Business.Contracts.YoutubeThumbnailData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Height = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
	
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.YoutubeThumbnailData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
			}
			else
			{
				using (JsonWriterExtensions.JsonObjectWriter jsonObjectWriter = writer.OpenObject())
				{
					string entityUrl = entity.Url;
					if (entityUrl != null)
					{
						jsonObjectWriter.WritePropertyName("url");
						writer.WriteStringValue(entityUrl);
					}
					jsonObjectWriter.WritePropertyName("width");
					writer.Write((long)entity.Width);
					jsonObjectWriter.WritePropertyName("height");
					writer.Write((long)entity.Height);
				}
			}
		}
	}
}
