using System;
using System.Collections.Generic;
using System.Linq;
using velneNex.Umbrella.Extensions;
using Umbrella.Web.Serialization.Json;
using Solridex.Business.Contracts;

namespace Solridex.Support.Serialization
{
	[System.CodeDom.Compiler.GeneratedCode("Umbrella", "2.1.0.8493")]
	public sealed class SolridexBusinessContracts_AddToLibraryResultsData_StaticJsonSerializer : StaticJsonSerializerBase<global::Solridex.Business.Contracts.AddToLibraryResultsData>
	{
		public SolridexBusinessContracts_AddToLibraryResultsData_StaticJsonSerializer()
		: base(false)
		{
		}

		public static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.AddToLibraryResultsData> Instance
		{
			get
			{
				return _instance ?? (_instance = new global::Solridex.Support.Serialization.SolridexBusinessContracts_AddToLibraryResultsData_StaticJsonSerializer());
			}
		}

		protected override void ReadProperty(global::Solridex.Business.Contracts.AddToLibraryResultsData entity, string propertyName, JsonReader reader, out char? overChar)
		{
			switch (_propertyMap.GetValueOrDefault(propertyName, -1))
			{
				case 0: ReadStoriesSuccessfullyAddedValue(entity, reader, out overChar); return;
				case 1: ReadFailedAdditionsValue(entity, reader, out overChar); return;
				default: reader.SkipItem(out overChar); return;
			}
		}

		private void ReadStoriesSuccessfullyAddedValue(global::Solridex.Business.Contracts.AddToLibraryResultsData entity, JsonReader reader, out char? overChar)
		{
            switch (reader.OpenCollection(reader.ReadNonWhiteSpaceChar(), out overChar))
            {
                case JsonReaderExtension.CollectionType.SingleItem:
                    var tmpCol0 = new List<global::System.Int32>();
                    global::System.Int32 tmpItem0 = default(global::System.Int32);
                    tmpItem0 = reader.ReadInteger(overChar.Value, out overChar);
                    tmpCol0.Add(tmpItem0);
                    entity.StoriesSuccessfullyAdded = tmpCol0.ToArray();
                    break;
                case JsonReaderExtension.CollectionType.Collection:
                    var tmpCol1 = new List<global::System.Int32>();
                    global::System.Int32 tmpItem1 = default(global::System.Int32);
                    while (reader.MoveToNextCollectionItem(ref overChar))
                    {
                        tmpItem1 = reader.ReadInteger(overChar ?? reader.ReadNonWhiteSpaceChar(), out overChar);
                        tmpCol1.Add(tmpItem1);
                    }
                    entity.StoriesSuccessfullyAdded = tmpCol1.ToArray();
                    break;
            }
		}

		private void ReadFailedAdditionsValue(global::Solridex.Business.Contracts.AddToLibraryResultsData entity, JsonReader reader, out char? overChar)
		{
			entity.FailedAdditions = global::Solridex.Support.Serialization.SolridexBusinessContracts_FailedStoriesData_StaticJsonSerializer.Instance.Deserialize(reader, reader.ReadNonWhiteSpaceChar(), out overChar);
		}
		protected override void SerializeCore(JsonWriter writer, global::Solridex.Business.Contracts.AddToLibraryResultsData entity)
		{
if (entity == null)
			{
    writer.WriteNullValue();
    return;
}

using (var jsonObject = writer.OpenObject())
{
    int[] success;
    global::Solridex.Business.Contracts.FailedStoriesData failed;
    if ((success = entity.StoriesSuccessfullyAdded) != null)
    {
        jsonObject.WritePropertyName("success");
        writer.Write('[');
        var e = success.GetEnumerator();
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

    if ((failed = entity.FailedAdditions) != null)
    {
        jsonObject.WritePropertyName("failed");
        global::Solridex.Support.Serialization.SolridexBusinessContracts_FailedStoriesData_StaticJsonSerializer.Instance.Serialize(writer, failed);
    }
}
		}
		private static readonly Dictionary<string, int> _propertyMap = new Dictionary<string, int>(2, StringComparer.OrdinalIgnoreCase)
		{
			{ "SUCCESS", 0 },
			{ "FAILED", 1 }
		};
		private static global::Umbrella.Web.Serialization.Json.IStaticSerializer<global::Solridex.Business.Contracts.AddToLibraryResultsData> _instance = null;
	}
}
