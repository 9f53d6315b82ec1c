using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_ModuleData_StaticJsonSerializer : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.ModuleData>
	{
		public SolridexBusinessContracts_ModuleData_StaticJsonSerializer()
			: base(false)
		{
		}

		public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.ModuleData> Instance
		{
			get
			{
				return _instance ?? (_instance = new SolridexBusinessContracts_ModuleData_StaticJsonSerializer());
			}
		}

		private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.ModuleData> _instance = null;
		private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(2, System.StringComparer.OrdinalIgnoreCase)
		{
			{ "TYPE", 0 },
			{ "DATA", 1 },
		};
		protected override void ReadProperty(Solridex.Business.Contracts.ModuleData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadTypeValue(entity, reader, out overChar);
					break;

				case 1:
					ReadDataValue(entity, reader, out overChar);
					break;

				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
		private void ReadTypeValue(Solridex.Business.Contracts.ModuleData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			var str = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
			entity.Type = SolridexBusinessContracts_ModuleDataType_StaticConverter.FromString(str);
		}

		private void ReadDataValue(Solridex.Business.Contracts.ModuleData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Data = SolridexBusinessContracts_ModuleContentData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.ModuleData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var objectWriter = writer.OpenObject())
			{
				var typeValue = SolridexBusinessContracts_ModuleDataType_StaticConverter.ToString(entity.Type);
				if (typeValue != null)
				{
					objectWriter.WritePropertyName("type");
					writer.WriteStringValue(typeValue);
				}
				var dataValue = entity.Data;
				if (dataValue != null)
				{
					objectWriter.WritePropertyName("data");
					SolridexBusinessContracts_ModuleContentData_StaticJsonSerializer.Instance.Serialize(writer, dataValue);
				}
			}
		}
	} // class SolridexBusinessContracts_ModuleData_StaticJsonSerializer
} // namespace Solridex.Support.Serialization
