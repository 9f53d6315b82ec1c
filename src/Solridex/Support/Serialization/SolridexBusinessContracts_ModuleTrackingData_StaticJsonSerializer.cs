using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_ModuleTrackingData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.ModuleTrackingData>
	{
		public SolridexBusinessContracts_ModuleTrackingData_StaticJsonSerializer()
		: base(false)
		{
		}

		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ModuleTrackingData> Instance
		{
			get
			{
				return _instance ?? (_instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_ModuleTrackingData_StaticJsonSerializer());
			}
		}

		protected override void ReadProperty(global::Solridex.Business.Contracts.ModuleTrackingData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0: ReadClickUrlValue(entity, reader, out overChar); return;
				case 1: ReadImpressionUrlValue(entity, reader, out overChar); return;
				default: reader.SkipItem(out overChar); return;
			}
		}

		private void ReadClickUrlValue(global::Solridex.Business.Contracts.ModuleTrackingData entity, JsonReader reader, out char? overChar)
		{
			entity.ClickUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadImpressionUrlValue(global::Solridex.Business.Contracts.ModuleTrackingData entity, JsonReader reader, out char? overChar)
		{
			entity.ImpressionUrl = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.ModuleTrackingData entity)
		{
if (entity == null)
			{
    writer.WriteNullValue();
    return;
}

using (var jsonObject = writer.OpenObject())
{
    var clickUrl = entity.ClickUrl;
    if (clickUrl != null)
    {
        jsonObject.WritePropertyName("clickUrl");
        writer.WriteStringValue(clickUrl);
    }

    var impressionUrl = entity.ImpressionUrl;
    if (impressionUrl != null)
    {
        jsonObject.WritePropertyName("impressionUrl");
        writer.WriteStringValue(impressionUrl);
    }
}
		}
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
		{
			{ "CLICKURL", 0 },
			{ "IMPRESSIONURL", 1 }
		};
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.ModuleTrackingData> _instance = null;
	}
}
