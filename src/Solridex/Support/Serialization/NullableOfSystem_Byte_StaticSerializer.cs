#pragma warning disable 1591


namespace Solridex.Support.Serialization
{
	using System;
	using System.CodeDom.Compiler;
	using Umbrella.Web.Serialization.Json;
	
	
	[GeneratedCode("Umbrella", "2.1.0.8493")]
	sealed class NullableOfSystem_Byte_StaticSerializer : IStaticSerializer<Nullable<byte>>
	{
		static IStaticSerializer<Nullable<byte>> _instance;
		
		public static IStaticSerializer<Nullable<byte>> Instance
		{
			get { return _instance ?? (_instance = new NullableOfSystem_Byte_StaticSerializer()); }
		}

		NullableOfSystem_Byte_StaticSerializer() {}


		object IStaticSerializer.Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return this.Deserialize(reader, firstChar, out overChar);
		}


		public Nullable<byte> Deserialize(JsonReader reader, char firstChar, out char? overChar)
		{
			return reader.ReadNullableByte(firstChar, out overChar);
		}
		
		void IStaticSerializer.Serialize(JsonWriter writer, object value)
		{
			this.Serialize(writer, (Nullable<byte>)value);
		}

		public void Serialize(JsonWriter writer, Nullable<byte> value)
		{
			var nullableValue = value;
			if (nullableValue.HasValue)
			{
				writer.Write(nullableValue.Value);
			}
			else
			{
				writer.WriteNullValue();
			}
		}
	}
}
