namespace Solridex.Support.Serialization
{
	using System;
	using System.Collections.Generic;
	using global::System.CodeDom.Compiler;
	using velneNex.Umbrella.Extensions;
	using Umbrella.Web.Serialization.Json;
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_YoutubeIdData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.YoutubeIdData>
	{
		private static IStaticSerializer<global::Solridex.Business.Contracts.YoutubeIdData> _instance = null;
	
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
		{
			{ "KIND", 0 },
			{ "VIDEOID", 1 }
		};
	
		public SolridexBusinessContracts_YoutubeIdData_StaticJsonSerializer() : base(false)
		{
		}
	
		public static IStaticSerializer<global::Solridex.Business.Contracts.YoutubeIdData> Instance
		{
			get { return _instance ?? (_instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeIdData_StaticJsonSerializer()); }
		}
	
		protected override void ReadProperty(global::Solridex.Business.Contracts.YoutubeIdData entity, string propertyName, JsonReader reader, out System.Nullable<char> overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					this.ReadKindValue(entity, reader, out overChar);
					break;
				case 1:
					this.ReadVideoIdValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
	
		
		private void ReadKindValue(global::Solridex.Business.Contracts.YoutubeIdData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Kind = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadVideoIdValue(global::Solridex.Business.Contracts.YoutubeIdData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.VideoId = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
	
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.YoutubeIdData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
			}
			else
			{
				using (JsonWriterExtensions.JsonObjectWriter jsonObjectWriter = writer.OpenObject())
				{
					string entityKind = entity.Kind;
					if (entityKind != null)
					{
						jsonObjectWriter.WritePropertyName("kind");
						writer.WriteStringValue(entityKind);
					}
					string entityVideoId = entity.VideoId;
					if (entityVideoId != null)
					{
						jsonObjectWriter.WritePropertyName("videoId");
						writer.WriteStringValue(entityVideoId);
					}
				}
			}
		}
	}
}
