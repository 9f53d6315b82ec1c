namespace Solridex.Support.Serialization
{
	using System;
	using global::System.CodeDom.Compiler;
	using Umbrella.Web.Serialization.Json;

	[GeneratedCode("Umbrella", "2.1.0.8493")]
	internal sealed class System_String_StaticSerializer : IStaticSerializer<string>
	{
		private static IStaticSerializer<string> _instance;
		
		public static IStaticSerializer<string> Instance
		{
			get { return _instance ?? (_instance = new global::Solridex.Support.Serialization.System_String_StaticSerializer()); }
		}

		private System_String_StaticSerializer()
		{
		}

		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out System.Nullable<char> overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}

		public string Deserialize(JsonReader reader, char firstChar, out System.Nullable<char> overChar)
		{
			return reader.ReadString(firstChar, out overChar);
		}

		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			this.Serialize(writer, (string)value);
		}
		
		public void Serialize(JsonWriter writer, string value)
		{
			writer.WriteStringValue(value);
		}
	}
}
