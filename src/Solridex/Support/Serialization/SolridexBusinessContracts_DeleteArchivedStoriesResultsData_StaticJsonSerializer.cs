using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Extensions;
using Umbrella;
using Umbrella.Web;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;
namespace Solridex.Support.Serialization
{
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_DeleteArchivedStoriesResultsData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.DeleteArchivedStoriesResultsData>
	{
		public SolridexBusinessContracts_DeleteArchivedStoriesResultsData_StaticJsonSerializer() : base(false)
		{
		}
		
		private static IStaticSerializer<Solridex.Business.Contracts.DeleteArchivedStoriesResultsData> _instance = null;
		public static IStaticSerializer<Solridex.Business.Contracts.DeleteArchivedStoriesResultsData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_DeleteArchivedStoriesResultsData_StaticJsonSerializer()); }
		}
		
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
		{
			{"SUCCESS", 0},
			{"FAILED", 1},
		};
		protected override void ReadProperty(Solridex.Business.Contracts.DeleteArchivedStoriesResultsData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadStoriesSuccessfullyRemovedValue(entity, reader, out overChar);
					break;
				case 1:
					ReadFailedRemovalsValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
		private void ReadStoriesSuccessfullyRemovedValue(Solridex.Business.Contracts.DeleteArchivedStoriesResultsData entity, JsonReader reader, out char? overChar)
		{
			var type = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (type == JsonReaderExtension.CollectionType.SingleItem)
			{
				var list = new List<int>();
				int i = 0;
				i = reader.ReadInteger(overChar.Value, out overChar);
				list.Add(i);
				entity.StoriesSuccessfullyRemoved = list.ToArray();
			}
			else if (type == JsonReaderExtension.CollectionType.Collection)
			{
				var list = new List<int>();
				int i = 0;
				while (reader.MoveToNextCollectionItem(ref overChar))
				{
					i = reader.ReadInteger(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
					list.Add(i);
				}
				entity.StoriesSuccessfullyRemoved = list.ToArray();
			}
		}
		private void ReadFailedRemovalsValue(Solridex.Business.Contracts.DeleteArchivedStoriesResultsData entity, JsonReader reader, out char? overChar)
		{
			entity.FailedRemovals = SolridexBusinessContracts_FailedDeleteArchivesData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.DeleteArchivedStoriesResultsData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}
			using (var obj = writer.OpenObject())
			{
				int[] suc = entity.StoriesSuccessfullyRemoved;
				if (suc != null)
				{
					obj.WritePropertyName("success");
					writer.Write('[');
					var enumerator = suc.GetEnumerator();
					if (enumerator.MoveNext())
					{
						writer.Write((int)enumerator.Current);
						while (enumerator.MoveNext())
						{
							writer.Write(',');
							writer.Write((int)enumerator.Current);
						}
					}
					writer.Write(']');
				}
				var fa = entity.FailedRemovals;
				if (fa != null)
				{
					obj.WritePropertyName("failed");
					SolridexBusinessContracts_FailedDeleteArchivesData_StaticJsonSerializer.Instance.Serialize(writer, fa);
				}
			}
		}
	}
}
