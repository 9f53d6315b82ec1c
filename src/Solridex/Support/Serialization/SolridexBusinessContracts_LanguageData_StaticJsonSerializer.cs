using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_LanguageData_StaticJsonSerializer : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.LanguageData>
	{
		public SolridexBusinessContracts_LanguageData_StaticJsonSerializer()
			: base(false)
		{
		}

		public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.LanguageData> Instance
		{
			get
			{
				return _instance ?? (_instance = new SolridexBusinessContracts_LanguageData_StaticJsonSerializer());
			}
		}

		private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.LanguageData> _instance = null;
		private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(6, System.StringComparer.OrdinalIgnoreCase)
		{
			{ "ID", 0 },
			{ "NAME", 1 },
			{ "TRANSLATED", 2 },
			{ "LOCALE", 3 },
			{ "CODE", 4 },
			{ "NAMEENGLISH", 5 },
		};
		protected override void ReadProperty(Solridex.Business.Contracts.LanguageData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadIdValue(entity, reader, out overChar);
					break;

				case 1:
					ReadNameValue(entity, reader, out overChar);
					break;

				case 2:
					ReadIsTranslatedValue(entity, reader, out overChar);
					break;

				case 3:
					ReadLocaleValue(entity, reader, out overChar);
					break;

				case 4:
					ReadCodeValue(entity, reader, out overChar);
					break;

				case 5:
					ReadNameEnglishValue(entity, reader, out overChar);
					break;

				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
		private void ReadIdValue(Solridex.Business.Contracts.LanguageData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Id = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadNameValue(Solridex.Business.Contracts.LanguageData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Name = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadIsTranslatedValue(Solridex.Business.Contracts.LanguageData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.IsTranslated = reader.ReadBoolean(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadLocaleValue(Solridex.Business.Contracts.LanguageData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Locale = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadCodeValue(Solridex.Business.Contracts.LanguageData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Code = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadNameEnglishValue(Solridex.Business.Contracts.LanguageData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.NameEnglish = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.LanguageData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var objectWriter = writer.OpenObject())
			{
				var idValue = entity.Id;
				if (idValue != null)
				{
					objectWriter.WritePropertyName("id");
					writer.WriteStringValue(idValue);
				}
				var nameValue = entity.Name;
				if (nameValue != null)
				{
					objectWriter.WritePropertyName("name");
					writer.WriteStringValue(nameValue);
				}
				objectWriter.WritePropertyName("translated");
				writer.Write(entity.IsTranslated);
				var localeValue = entity.Locale;
				if (localeValue != null)
				{
					objectWriter.WritePropertyName("locale");
					writer.WriteStringValue(localeValue);
				}
				var codeValue = entity.Code;
				if (codeValue != null)
				{
					objectWriter.WritePropertyName("code");
					writer.WriteStringValue(codeValue);
				}
				var nameEnglishValue = entity.NameEnglish;
				if (nameEnglishValue != null)
				{
					objectWriter.WritePropertyName("nameEnglish");
					writer.WriteStringValue(nameEnglishValue);
				}
			}
		}
	} // class SolridexBusinessContracts_LanguageData_StaticJsonSerializer
} // namespace Solridex.Support.Serialization
