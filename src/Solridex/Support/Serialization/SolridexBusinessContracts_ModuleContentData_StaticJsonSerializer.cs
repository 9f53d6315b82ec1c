using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_ModuleContentData_StaticJsonSerializer : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.ModuleContentData>
	{
		public SolridexBusinessContracts_ModuleContentData_StaticJsonSerializer()
			: base(false)
		{
		}

		public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.ModuleContentData> Instance
		{
			get
			{
				return _instance ?? (_instance = new SolridexBusinessContracts_ModuleContentData_StaticJsonSerializer());
			}
		}

		private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.ModuleContentData> _instance = null;
		private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(6, System.StringComparer.OrdinalIgnoreCase)
		{
			{ "ITEMS", 0 },
			{ "TRACKING", 1 },
			{ "USER", 2 },
			{ "LIST", 3 },
			{ "TAG", 4 },
			{ "STORY", 5 },
		};
		protected override void ReadProperty(Solridex.Business.Contracts.ModuleContentData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadItemsValue(entity, reader, out overChar);
					break;

				case 1:
					ReadTrackingValue(entity, reader, out overChar);
					break;

				case 2:
					ReadUserValue(entity, reader, out overChar);
					break;

				case 3:
					ReadListValue(entity, reader, out overChar);
					break;

				case 4:
					ReadTagValue(entity, reader, out overChar);
					break;

				case 5:
					ReadStoryValue(entity, reader, out overChar);
					break;

				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
		private void ReadItemsValue(Solridex.Business.Contracts.ModuleContentData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Items = SolridexBusinessContracts_ModuleItemsData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadTrackingValue(Solridex.Business.Contracts.ModuleContentData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Tracking = SolridexBusinessContracts_ModuleTrackingData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadUserValue(Solridex.Business.Contracts.ModuleContentData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.User = SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadListValue(Solridex.Business.Contracts.ModuleContentData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.List = SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadTagValue(Solridex.Business.Contracts.ModuleContentData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Tag = SolridexBusinessContracts_TagData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadStoryValue(Solridex.Business.Contracts.ModuleContentData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Story = SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.ModuleContentData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var objectWriter = writer.OpenObject())
			{
				var itemsValue = entity.Items;
				if (itemsValue != null)
				{
					objectWriter.WritePropertyName("items");
					SolridexBusinessContracts_ModuleItemsData_StaticJsonSerializer.Instance.Serialize(writer, itemsValue);
				}
				var trackingValue = entity.Tracking;
				if (trackingValue != null)
				{
					objectWriter.WritePropertyName("tracking");
					SolridexBusinessContracts_ModuleTrackingData_StaticJsonSerializer.Instance.Serialize(writer, trackingValue);
				}
				var userValue = entity.User;
				if (userValue != null)
				{
					objectWriter.WritePropertyName("user");
					SolridexBusinessContracts_UserData_StaticJsonSerializer.Instance.Serialize(writer, userValue);
				}
				var listValue = entity.List;
				if (listValue != null)
				{
					objectWriter.WritePropertyName("list");
					SolridexBusinessContracts_ReadingListData_StaticJsonSerializer.Instance.Serialize(writer, listValue);
				}
				var tagValue = entity.Tag;
				if (tagValue != null)
				{
					objectWriter.WritePropertyName("tag");
					SolridexBusinessContracts_TagData_StaticJsonSerializer.Instance.Serialize(writer, tagValue);
				}
				var storyValue = entity.Story;
				if (storyValue != null)
				{
					objectWriter.WritePropertyName("story");
					SolridexBusinessContracts_StoryData_StaticJsonSerializer.Instance.Serialize(writer, storyValue);
				}
			}
		}
	} // class SolridexBusinessContracts_ModuleContentData_StaticJsonSerializer
} // namespace Solridex.Support.Serialization
