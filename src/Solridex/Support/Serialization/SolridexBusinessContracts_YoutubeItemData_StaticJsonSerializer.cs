namespace Solridex.Support.Serialization
{
	using System;
	using System.Collections.Generic;
	using global::System.CodeDom.Compiler;
	using velneNex.Umbrella.Extensions;
	using Umbrella.Web.Serialization.Json;
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_YoutubeItemData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.YoutubeItemData>
	{
		private static IStaticSerializer<global::Solridex.Business.Contracts.YoutubeItemData> _instance = null;
	
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(4, StringComparer.OrdinalIgnoreCase)
		{
			{ "KIND", 0 },
			{ "ETAG", 1 },
			{ "ID", 2 },
			{ "SNIPPET", 3 }
		};
	
		public SolridexBusinessContracts_YoutubeItemData_StaticJsonSerializer() : base(false)
		{
		}
	
		public static IStaticSerializer<global::Solridex.Business.Contracts.YoutubeItemData> Instance
		{
			get { return _instance ?? (_instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeItemData_StaticJsonSerializer()); }
		}
	
		protected override void ReadProperty(global::Solridex.Business.Contracts.YoutubeItemData entity, string propertyName, JsonReader reader, out System.Nullable<char> overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					this.ReadKindValue(entity, reader, out overChar);
					break;
				case 1:
					this.ReadEtagValue(entity, reader, out overChar);
					break;
				case 2:
					this.ReadIdValue(entity, reader, out overChar);
					break;
				case 3:
					this.ReadSnippetValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
	
		
		private void ReadKindValue(global::Solridex.Business.Contracts.YoutubeItemData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Kind = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadEtagValue(global::Solridex.Business.Contracts.YoutubeItemData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Etag = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadIdValue(global::Solridex.Business.Contracts.YoutubeItemData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Id = global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeIdData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadSnippetValue(global::Solridex.Business.Contracts.YoutubeItemData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Snippet = global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeSnippetData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
	
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.YoutubeItemData entity)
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
					string entityEtag = entity.Etag;
					if (entityEtag != null)
					{
						jsonObjectWriter.WritePropertyName("etag");
						writer.WriteStringValue(entityEtag);
					}
					global::Solridex.Business.Contracts.YoutubeIdData entityId = entity.Id;
					if (entityId != null)
					{
						jsonObjectWriter.WritePropertyName("id");
						global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeIdData_StaticJsonSerializer.Instance.Serialize(writer, entityId);
					}
					global::Solridex.Business.Contracts.YoutubeSnippetData entitySnippet = entity.Snippet;
					if (entitySnippet != null)
					{
						jsonObjectWriter.WritePropertyName("snippet");
						global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeSnippetData_StaticJsonSerializer.Instance.Serialize(writer, entitySnippet);
					}
				}
			}
		}
	}
}
