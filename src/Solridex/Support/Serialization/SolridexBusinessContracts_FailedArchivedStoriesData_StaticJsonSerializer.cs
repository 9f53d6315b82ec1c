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
	public sealed class SolridexBusinessContracts_FailedArchivedStoriesData_StaticJsonSerializer : StaticJsonSerializerBase<Solridex.Business.Contracts.FailedArchivedStoriesData>
	{
		public SolridexBusinessContracts_FailedArchivedStoriesData_StaticJsonSerializer() : base(false)
		{
		}
		
		private static IStaticSerializer<Solridex.Business.Contracts.FailedArchivedStoriesData> _instance = null;
		public static IStaticSerializer<Solridex.Business.Contracts.FailedArchivedStoriesData> Instance
		{
			get { return _instance ?? (_instance = new SolridexBusinessContracts_FailedArchivedStoriesData_StaticJsonSerializer()); }
		}
		
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(3, StringComparer.OrdinalIgnoreCase)
		{
			{"NOTFOUND", 0},
			{"NOTINLIBRARY", 1},
			{"NOTMOVED", 2},
		};
		protected override void ReadProperty(Solridex.Business.Contracts.FailedArchivedStoriesData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0:
					ReadNotFoundValue(entity, reader, out overChar);
					break;
				case 1:
					ReadNotInLibraryValue(entity, reader, out overChar);
					break;
				case 2:
					ReadNotMovedValue(entity, reader, out overChar);
					break;
				default:
					reader.SkipItem(out overChar);
					break;
			}
		}
		private void ReadNotFoundValue(Solridex.Business.Contracts.FailedArchivedStoriesData entity, JsonReader reader, out char? overChar)
		{
			var type = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (type == JsonReaderExtension.CollectionType.SingleItem)
			{
				var list = new List<int>();
				int i = 0;
				i = reader.ReadInteger(overChar.Value, out overChar);
				list.Add(i);
				entity.NotFound = list.ToArray();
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
				entity.NotFound = list.ToArray();
			}
		}
		private void ReadNotInLibraryValue(Solridex.Business.Contracts.FailedArchivedStoriesData entity, JsonReader reader, out char? overChar)
		{
			var type = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (type == JsonReaderExtension.CollectionType.SingleItem)
			{
				var list = new List<int>();
				int i = 0;
				i = reader.ReadInteger(overChar.Value, out overChar);
				list.Add(i);
				entity.NotInLibrary = list.ToArray();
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
				entity.NotInLibrary = list.ToArray();
			}
		}
		private void ReadNotMovedValue(Solridex.Business.Contracts.FailedArchivedStoriesData entity, JsonReader reader, out char? overChar)
		{
			var type = reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar);
			if (type == JsonReaderExtension.CollectionType.SingleItem)
			{
				var list = new List<int>();
				int i = 0;
				i = reader.ReadInteger(overChar.Value, out overChar);
				list.Add(i);
				entity.NotMoved = list.ToArray();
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
				entity.NotMoved = list.ToArray();
			}
		}
		protected override void SerializeCore(JsonWriter writer, Solridex.Business.Contracts.FailedArchivedStoriesData entity)
		{
			if (entity == null)
			{
				writer.WriteNullValue();
				return;
			}
			using (var obj = writer.OpenObject())
			{
				int[] nf = entity.NotFound;
				if (nf != null)
				{
					obj.WritePropertyName("notFound");
					writer.Write('[');
					var enumerator = nf.GetEnumerator();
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
				int[] nil = entity.NotInLibrary;
				if (nil != null)
				{
					obj.WritePropertyName("notInLibrary");
					writer.Write('[');
					var enumerator = nil.GetEnumerator();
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
				int[] nm = entity.NotMoved;
				if (nm != null)
				{
					obj.WritePropertyName("notMoved");
					writer.Write('[');
					var enumerator = nm.GetEnumerator();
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
			}
		}
	}
}
