using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_FailedDeleteArchivesData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.FailedDeleteArchivesData>
	{
		public SolridexBusinessContracts_FailedDeleteArchivesData_StaticJsonSerializer()
		: base(false)
		{
		}

		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.FailedDeleteArchivesData> Instance
		{
			get
			{
				return _instance ?? (_instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_FailedDeleteArchivesData_StaticJsonSerializer());
			}
		}

		protected override void ReadProperty(global::Solridex.Business.Contracts.FailedDeleteArchivesData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0: ReadNotFoundValue(entity, reader, out overChar); return;
				case 1: ReadNotInArchiveValue(entity, reader, out overChar); return;
				case 2: ReadNotMovedValue(entity, reader, out overChar); return;
				default: reader.SkipItem(out overChar); return;
			}
		}

		private void ReadNotFoundValue(global::Solridex.Business.Contracts.FailedDeleteArchivesData entity, JsonReader reader, out char? overChar)
		{
            switch (reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar))
            {
                case JsonReaderExtension.CollectionType.SingleItem:
                    var tmpCol0 = new List<global::System.Int32>();
                    global::System.Int32 tmpItem0 = default(global::System.Int32);
                    tmpItem0 = reader.ReadInteger(overChar.Value, out overChar);
                    tmpCol0.Add(tmpItem0);
                    entity.NotFound = tmpCol0.ToArray();
                    break;
                case JsonReaderExtension.CollectionType.Collection:
                    var tmpCol1 = new List<global::System.Int32>();
                    global::System.Int32 tmpItem1 = default(global::System.Int32);
                    while (reader.MoveToNextCollectionItem(ref overChar))
                    {
                        tmpItem1 = reader.ReadInteger(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                        tmpCol1.Add(tmpItem1);
                    }
                    entity.NotFound = tmpCol1.ToArray();
                    break;
            }
		}

		private void ReadNotInArchiveValue(global::Solridex.Business.Contracts.FailedDeleteArchivesData entity, JsonReader reader, out char? overChar)
		{
            switch (reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar))
            {
                case JsonReaderExtension.CollectionType.SingleItem:
                    var tmpCol0 = new List<global::System.Int32>();
                    global::System.Int32 tmpItem0 = default(global::System.Int32);
                    tmpItem0 = reader.ReadInteger(overChar.Value, out overChar);
                    tmpCol0.Add(tmpItem0);
                    entity.NotInArchive = tmpCol0.ToArray();
                    break;
                case JsonReaderExtension.CollectionType.Collection:
                    var tmpCol1 = new List<global::System.Int32>();
                    global::System.Int32 tmpItem1 = default(global::System.Int32);
                    while (reader.MoveToNextCollectionItem(ref overChar))
                    {
                        tmpItem1 = reader.ReadInteger(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                        tmpCol1.Add(tmpItem1);
                    }
                    entity.NotInArchive = tmpCol1.ToArray();
                    break;
            }
		}

		private void ReadNotMovedValue(global::Solridex.Business.Contracts.FailedDeleteArchivesData entity, JsonReader reader, out char? overChar)
		{
            switch (reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar))
            {
                case JsonReaderExtension.CollectionType.SingleItem:
                    var tmpCol0 = new List<global::System.Int32>();
                    global::System.Int32 tmpItem0 = default(global::System.Int32);
                    tmpItem0 = reader.ReadInteger(overChar.Value, out overChar);
                    tmpCol0.Add(tmpItem0);
                    entity.NotMoved = tmpCol0.ToArray();
                    break;
                case JsonReaderExtension.CollectionType.Collection:
                    var tmpCol1 = new List<global::System.Int32>();
                    global::System.Int32 tmpItem1 = default(global::System.Int32);
                    while (reader.MoveToNextCollectionItem(ref overChar))
                    {
                        tmpItem1 = reader.ReadInteger(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                        tmpCol1.Add(tmpItem1);
                    }
                    entity.NotMoved = tmpCol1.ToArray();
                    break;
            }
		}
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.FailedDeleteArchivesData entity)
		{
if (entity == null)
			{
    writer.WriteNullValue();
    return;
}

using (var jsonObject = writer.OpenObject())
{
    int[] notFound, notInArchive, notMoved;
    if ((notFound = entity.NotFound) != null)
    {
        jsonObject.WritePropertyName("notFound");
        writer.Write('[');
        var e = notFound.GetEnumerator();
        if (e.MoveNext())
        {
            writer.Write((int)e.Current);
    	    while (e.MoveNext())
    	    {
        	    writer.Write(',');
                writer.Write((int)e.Current);
    	    }
        }
        writer.Write(']');
    }

    if ((notInArchive = entity.NotInArchive) != null)
    {
        jsonObject.WritePropertyName("notInArchive");
        writer.Write('[');
        var e = notInArchive.GetEnumerator();
        if (e.MoveNext())
        {
            writer.Write((int)e.Current);
    	    while (e.MoveNext())
    	    {
        	    writer.Write(',');
                writer.Write((int)e.Current);
    	    }
        }
        writer.Write(']');
    }

    if ((notMoved = entity.NotMoved) != null)
    {
        jsonObject.WritePropertyName("notMoved");
        writer.Write('[');
        var e = notMoved.GetEnumerator();
        if (e.MoveNext())
        {
            writer.Write((int)e.Current);
    	    while (e.MoveNext())
    	    {
        	    writer.Write(',');
                writer.Write((int)e.Current);
    	    }
        }
        writer.Write(']');
    }
}
		}
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(3, StringComparer.OrdinalIgnoreCase)
		{
			{ "NOTFOUND", 0 },
			{ "NOTINARCHIVE", 1 },
			{ "NOTMOVED", 2 }
		};
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.FailedDeleteArchivesData> _instance = null;
	}
}
