namespace Solridex.Support.Serialization
{
	using System;
	using System.Collections.Generic;
	using global::System.CodeDom.Compiler;
	using velneNex.Umbrella.Extensions;
	using Umbrella.Web.Serialization.Json;
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_YoutubePageInfoData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.YoutubePageInfoData>
	{
		private static IStaticSerializer<global::Solridex.Business.Contracts.YoutubePageInfoData> _instance = null;
	
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
		{
			{ "TOTALRESULTS", 0 },
			{ "RESULTSPERPAGE", 1 }
		};
	
		public SolridexBusinessContracts_YoutubePageInfoData_StaticJsonSerializer() : base(false)
		{
		}
	
		public static IStaticSerializer<global::Solridex.Business.Contracts.YoutubePageInfoData> Instance
		{
			get { return _instance ?? (_instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_YoutubePageInfoData_StaticJsonSerializer()); }
		}
	
		protected override void ReadProperty(global::Solridex.Business.Contracts.YoutubePageInfoData entity, string propertyName, JsonReader reader, out System.Nullable<char> overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					this.ReadTotalResultsValue(entity, reader, out overChar);
					break;
				case 1:
					this.ReadResultsPerPageValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
	
		
		private void ReadTotalResultsValue(global::Solridex.Business.Contracts.YoutubePageInfoData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.TotalResults = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		
		private void ReadResultsPerPageValue(global::Solridex.Business.Contracts.YoutubePageInfoData entity, JsonReader reader, out System.Nullable<char> overChar)
		{
			entity.ResultsPerPage = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
	
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.YoutubePageInfoData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
			}
			else
			{
				using (JsonWriterExtensions.JsonObjectWriter jsonObjectWriter = writer.OpenObject())
				{
					jsonObjectWriter.WritePropertyName("totalResults");
					writer.Write((long)entity.TotalResults);
					jsonObjectWriter.WritePropertyName("resultsPerPage");
					writer.Write((long)entity.ResultsPerPage);
				}
			}
		}
	}
}
