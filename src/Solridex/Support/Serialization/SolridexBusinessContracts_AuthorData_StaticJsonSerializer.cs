using System;
using System.Collections.Generic;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_AuthorData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.AuthorData>
	{
		public SolridexBusinessContracts_AuthorData_StaticJsonSerializer()
		: base(false)
		{
		}

		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.AuthorData> Instance
		{
			get
			{
				return _instance ?? (_instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_AuthorData_StaticJsonSerializer());
			}
		}

		protected override void ReadProperty(global::Solridex.Business.Contracts.AuthorData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0: ReadAuthorNameValue(entity, reader, out overChar); return;
				case 1: ReadAvatarValue(entity, reader, out overChar); return;
				default: reader.SkipItem(out overChar); return;
			}
		}

		private void ReadAuthorNameValue(global::Solridex.Business.Contracts.AuthorData entity, JsonReader reader, out char? overChar)
		{
			entity.AuthorName = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadAvatarValue(global::Solridex.Business.Contracts.AuthorData entity, JsonReader reader, out char? overChar)
		{
			entity.Avatar = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.AuthorData entity)
		{
if (entity == null)
			{
    writer.WriteNullValue();
    return;
}

using (var jsonObject = writer.OpenObject())
{
    var name = entity.AuthorName;
    if (name != null)
    {
        jsonObject.WritePropertyName("name");
        writer.WriteStringValue(name);
    }

    var avatar = entity.Avatar;
    if (avatar != null)
    {
        jsonObject.WritePropertyName("avatar");
        writer.WriteStringValue(avatar);
    }
}
		}
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
		{
			{ "NAME", 0 },
			{ "AVATAR", 1 }
		};
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.AuthorData> _instance = null;
	}
}
