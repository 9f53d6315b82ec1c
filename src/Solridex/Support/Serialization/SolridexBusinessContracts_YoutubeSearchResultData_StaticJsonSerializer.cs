using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_YoutubeSearchResultData_StaticJsonSerializer : Umbrella.Web.Serialization.Json.StaticJsonSerializerBase<Solridex.Business.Contracts.YoutubeSearchResultData>
	{
		public SolridexBusinessContracts_YoutubeSearchResultData_StaticJsonSerializer()
			: base(false)
		{
		}

		public static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.YoutubeSearchResultData> Instance
		{
			get
			{
				return _instance ?? (_instance = new SolridexBusinessContracts_YoutubeSearchResultData_StaticJsonSerializer());
			}
		}

		private static Umbrella.Web.Serialization.Json.IStaticSerializer<Solridex.Business.Contracts.YoutubeSearchResultData> _instance = null;
		private static readonly System.Collections.Generic.Dictionary<string, int> _propertyMap = new System.Collections.Generic.Dictionary<string, int>(5, System.StringComparer.OrdinalIgnoreCase)
		{
			{ "KIND", 0 },
			{ "ETAG", 1 },
			{ "NEXTPAGETOKEN", 2 },
			{ "PAGEINFO", 3 },
			{ "ITEMS", 4 },
		};
		protected override void ReadProperty(Solridex.Business.Contracts.YoutubeSearchResultData entity, string propertyName, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadKindValue(entity, reader, out overChar);
					break;

				case 1:
					ReadEtagValue(entity, reader, out overChar);
					break;

				case 2:
					ReadNextPageTokenValue(entity, reader, out overChar);
					break;

				case 3:
					ReadPageInfoValue(entity, reader, out overChar);
					break;

				case 4:
					ReadItemsValue(entity, reader, out overChar);
					break;

				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
		private void ReadKindValue(Solridex.Business.Contracts.YoutubeSearchResultData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Kind = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadEtagValue(Solridex.Business.Contracts.YoutubeSearchResultData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.Etag = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadNextPageTokenValue(Solridex.Business.Contracts.YoutubeSearchResultData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.NextPageToken = reader.ReadString(reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadPageInfoValue(Solridex.Business.Contracts.YoutubeSearchResultData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			entity.PageInfo = SolridexBusinessContracts_YoutubePageInfoData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}

		private void ReadItemsValue(Solridex.Business.Contracts.YoutubeSearchResultData entity, Umbrella.Web.Serialization.Json.JsonReader reader, out char? overChar)
		{
			switch (reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar))
			{
				case Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.SingleItem:
					var writableList = new System.Collections.Generic.List<Solridex.Business.Contracts.YoutubeItemData>();
					Solridex.Business.Contracts.YoutubeItemData itemInstance0 = null;

					itemInstance0 = SolridexBusinessContracts_YoutubeItemData_StaticJsonSerializer.Instance.Deserialize(reader, overChar.Value, out overChar);
					writableList.Add(itemInstance0);

					entity.Items = writableList.ToArray();
					break;

				case Umbrella.Web.Serialization.Json.JsonReaderExtension.CollectionType.Collection:
					var writableList0 = new System.Collections.Generic.List<Solridex.Business.Contracts.YoutubeItemData>();
					Solridex.Business.Contracts.YoutubeItemData itemInstance;
					while (reader.MoveToNextCollectionItem(ref overChar))
					{
						itemInstance = SolridexBusinessContracts_YoutubeItemData_StaticJsonSerializer.Instance.Deserialize(reader, overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
						writableList0.Add(itemInstance);
					}
					entity.Items = writableList0.ToArray();
					break;
			}
		}

		protected override void SerializeCore(Umbrella.Web.Serialization.Json.JsonWriter writer, Solridex.Business.Contracts.YoutubeSearchResultData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}

			using (var objectWriter = writer.OpenObject())
			{
				var kindValue = entity.Kind;
				if (kindValue != null)
				{
					objectWriter.WritePropertyName("kind");
					writer.WriteStringValue(kindValue);
				}
				var etagValue = entity.Etag;
				if (etagValue != null)
				{
					objectWriter.WritePropertyName("etag");
					writer.WriteStringValue(etagValue);
				}
				var nextPageTokenValue = entity.NextPageToken;
				if (nextPageTokenValue != null)
				{
					objectWriter.WritePropertyName("nextPageToken");
					writer.WriteStringValue(nextPageTokenValue);
				}
				var pageInfoValue = entity.PageInfo;
				if (pageInfoValue != null)
				{
					objectWriter.WritePropertyName("pageInfo");
					SolridexBusinessContracts_YoutubePageInfoData_StaticJsonSerializer.Instance.Serialize(writer, pageInfoValue);
				}
				var itemsValue = entity.Items;
				if (itemsValue != null)
				{
					objectWriter.WritePropertyName("items");
					writer.Write('[');
					var enumerator = itemsValue.GetEnumerator();
					if (enumerator.MoveNext())
					{
						var value = (Solridex.Business.Contracts.YoutubeItemData)enumerator.Current;
						if (value == null)
						{
							writer.WriteNullValue();
						}
						else
						{
							SolridexBusinessContracts_YoutubeItemData_StaticJsonSerializer.Instance.Serialize(writer, value);
						}
					}

					while (enumerator.MoveNext())
					{
						writer.Write(',');
						var value = (Solridex.Business.Contracts.YoutubeItemData)enumerator.Current;
						if (value == null)
						{
							writer.WriteNullValue();
						}
						else
						{
							SolridexBusinessContracts_YoutubeItemData_StaticJsonSerializer.Instance.Serialize(writer, value);
						}
					}
					writer.Write(']');
				}
			}
		}
	} // class SolridexBusinessContracts_YoutubeSearchResultData_StaticJsonSerializer
} // namespace Solridex.Support.Serialization
