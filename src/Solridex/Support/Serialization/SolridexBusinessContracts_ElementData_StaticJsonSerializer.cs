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
	public sealed class SolridexBusinessContracts_ElementData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.ElementData>
	{
		public SolridexBusinessContracts_ElementData_StaticJsonSerializer() : base(false)
		{
		}
		
		private static IStaticSerializer<Solridex.Business.Contracts.ElementData> _instance = null;
		public static IStaticSerializer<Solridex.Business.Contracts.ElementData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_ElementData_StaticJsonSerializer()); }
		}
		
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(1, StringComparer.OrdinalIgnoreCase)
		{
			{"CATEGORY", 0},
		};
		protected override void ReadProperty(Solridex.Business.Contracts.ElementData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			var idx = _propertyMap.GetValueOrDefault(propertyName, -1);
			if (idx == 0)
			{
				ReadCategoryValue(entity, reader, out overChar);
				return;
			}
			reader.SkipItem(out overChar);
		}
		private void ReadCategoryValue(Solridex.Business.Contracts.ElementData entity, JsonReader reader, out char? overChar)
		{
			entity.Category = SolridexBusinessContracts_ElementCategoryData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.ElementData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}
			using (var obj = writer.OpenObject())
			{
				var cat = entity.Category;
				if (cat != null)
				{
					obj.WritePropertyName("category");
					SolridexBusinessContracts_ElementCategoryData_StaticJsonSerializer.Instance.Serialize(writer, cat);
				}
			}
		}
	}
}
