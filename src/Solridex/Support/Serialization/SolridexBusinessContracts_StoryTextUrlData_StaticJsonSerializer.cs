using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella;
using Umbrella.Web;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;
namespace Solridex.Support.Serialization
{
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_StoryTextUrlData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.StoryTextUrlData>
	{
		public SolridexBusinessContracts_StoryTextUrlData_StaticJsonSerializer() : base(false)
		{
		}
		
		private static IStaticSerializer<Solridex.Business.Contracts.StoryTextUrlData> _instance = null;
		public static IStaticSerializer<Solridex.Business.Contracts.StoryTextUrlData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_StoryTextUrlData_StaticJsonSerializer()); }
		}
		
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
		{
			{"TEXT", 0},
			{"REFRESH_TOKEN", 1},
		};
		protected override void ReadProperty(Solridex.Business.Contracts.StoryTextUrlData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadTextValue(entity, reader, out overChar);
					break;
				case 1:
					ReadRefreshTokenValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
		private void ReadTextValue(Solridex.Business.Contracts.StoryTextUrlData entity, JsonReader reader, out char? overChar)
		{
			entity.Text = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadRefreshTokenValue(Solridex.Business.Contracts.StoryTextUrlData entity, JsonReader reader, out char? overChar)
		{
			entity.RefreshToken = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.StoryTextUrlData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}
			using (var obj = writer.OpenObject())
			{
				var txt = entity.Text;
				if (txt != null)
				{
					obj.WritePropertyName("text");
					writer.WriteStringValue(txt);
				}
				var refT = entity.RefreshToken;
				if (refT != null)
				{
					obj.WritePropertyName("refresh_token");
					writer.WriteStringValue(refT);
				}
			}
		}
	}
}
