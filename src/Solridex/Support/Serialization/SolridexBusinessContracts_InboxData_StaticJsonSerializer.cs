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
	public sealed class SolridexBusinessContracts_InboxData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.InboxData>
	{
		public SolridexBusinessContracts_InboxData_StaticJsonSerializer() : base(false)
		{
		}
		
		private static IStaticSerializer<Solridex.Business.Contracts.InboxData> _instance = null;
		public static IStaticSerializer<Solridex.Business.Contracts.InboxData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_InboxData_StaticJsonSerializer()); }
		}
		
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
		{
			{"UNREAD", 0},
			{"TOTAL", 1},
		};
		protected override void ReadProperty(Solridex.Business.Contracts.InboxData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadUnreadValue(entity, reader, out overChar);
					break;
				case 1:
					ReadTotalValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
		private void ReadUnreadValue(Solridex.Business.Contracts.InboxData entity, JsonReader reader, out char? overChar)
		{
			entity.Unread = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		private void ReadTotalValue(Solridex.Business.Contracts.InboxData entity, JsonReader reader, out char? overChar)
		{
			entity.Total = reader.ReadInteger(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.InboxData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}
			using (var obj = writer.OpenObject())
			{
				obj.WritePropertyName("unread");
				writer.Write(entity.Unread);
				obj.WritePropertyName("total");
				writer.Write(entity.Total);
			}
		}
	}
}
