namespace Solridex.Support.Serialization
{
	using System;
	using System.Collections.Generic;
	using global::System.CodeDom.Compiler;
	using velneNex.Umbrella.Extensions;
	using Umbrella.Web.Serialization.Json;
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_YoutubeThumbnailsData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.YoutubeThumbnailsData>
	{
		private static IStaticSerializer<global::Solridex.Business.Contracts.YoutubeThumbnailsData> _instance = null;
	
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(3, StringComparer.OrdinalIgnoreCase)
		{
			{ "DEFAULT", 0 },
			{ "MEDIUM", 1 },
			{ "HIGH", 2 }
		};
	
		public SolridexBusinessContracts_YoutubeThumbnailsData_StaticJsonSerializer() : base(false)
		{
		}
	
		public static IStaticSerializer<global::Solridex.Business.Contracts.YoutubeThumbnailsData> Instance
		{
			get { return _instance ?? (_instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeThumbnailsData_StaticJsonSerializer()); }
		}
	
		protected override void ReadProperty(global::Solridex.Business.Contracts.YoutubeThumbnailsData entity, string propertyName, JsonReader reader, out System.Nullable<char> overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					this.ReadDefaultValue(entity, reader, out overChar);
					break;
				case 1:
					this.ReadMediumValue(entity, reader, out overChar);
					break;
				case 2:
					this.ReadHighValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
	
		
		private void ReadDefaultValue(global::Solridex.Business.Contracts.YoutubeThumbnailsData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Default = global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeThumbnailData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadMediumValue(global::Solridex.Business.Contracts.YoutubeThumbnailsData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.Medium = global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeThumbnailData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadHighValue(global::Solridex.Business.Contracts.YoutubeThumbnailsData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.High = global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeThumbnailData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
	
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.YoutubeThumbnailsData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
			}
			else
			{
				using (JsonWriterExtensions.JsonObjectWriter jsonObjectWriter = writer.OpenObject())
				{
					global::Solridex.Business.Contracts.YoutubeThumbnailData entityDefault = entity.Default;
					if (entityDefault != null)
					{
						jsonObjectWriter.WritePropertyName("default");
						global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeThumbnailData_StaticJsonSerializer.Instance.Serialize(writer, entityDefault);
					}
					global::Solridex.Business.Contracts.YoutubeThumbnailData entityMedium = entity.Medium;
					if (entityMedium != null)
					{
						jsonObjectWriter.WritePropertyName("medium");
						global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeThumbnailData_StaticJsonSerializer.Instance.Serialize(writer, entityMedium);
					}
					global::Solridex.Business.Contracts.YoutubeThumbnailData entityHigh = entity.High;
					if (entityHigh != null)
					{
						jsonObjectWriter.WritePropertyName("high");
						global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubeThumbnailData_StaticJsonSerializer.Instance.Serialize(writer, entityHigh);
					}
				}
			}
		}
	}
}
