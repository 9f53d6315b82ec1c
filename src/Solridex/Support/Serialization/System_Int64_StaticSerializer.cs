namespace Solridex.Support.Serialization
{
	using System;
	using global::System.CodeDom.Compiler;
	using Umbrella.Web.Serialization.Json;

	[GeneratedCode("Umbrella", "2.1.0.8493")]
	internal sealed class System_Int64_StaticSerializer : IStaticSerializer<long>
	{
		private static IStaticSerializer<long> _instance;
		
		public static IStaticSerializer<long> Instance
		{
			get { return _instance ?? (_instance = new global::Solridex.Support.Serialization.System_Int64_StaticSerializer()); }
		}

		private System_Int64_StaticSerializer()
		{
		}

		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out System.Nullable<char> overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}

		public long Deserialize(JsonReader reader, char firstChar, out System.Nullable<char> overChar)
		{
			return reader.ReadLong(firstChar, out overChar);
		}

		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			this.Serialize(writer, (long)value);
		}
		
		public void Serialize(JsonWriter writer, long value)
		{
			writer.Write(value);
		}
	}
}
